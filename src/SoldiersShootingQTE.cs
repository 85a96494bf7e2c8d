/*
 * Runs a repeating shoot-and-reload cycle for one chosen group of gunfire particle effects.
 * ActivateGroup picks a GunshotImpactGroup, turns its emitters on and starts the gunfire audio.
 * Update then switches between shooting for m_ShootingDuration and reloading for m_ReloadDuration,
 * sharing m_ShootReloadTimer between both phases and resetting it at each switch. While shooting,
 * one random impact fires every m_ImpactFrequency seconds. Each switch to reloading fades the
 * gunfire, plays the reload effect and picks a reload voice line that avoids recent repeats.
 */
using UnityEngine;

[System.Serializable]
public class GunshotImpactGroup
{
    public ParticleSystem[] m_Tracers;
    public ParticleSystem[] m_Impacts;

    /// <summary>
    /// Tracers are also restarted with Play here, but impacts only get emission toggled because
    /// FireRandomImpact plays them one at a time.
    /// </summary>
    public void ToggleEmitters(bool enabled)
    {
        for (int i = 0; i < m_Tracers.Length; i++)
        {
            ParticleSystem.EmissionModule emission = m_Tracers[i].emission;
            emission.enabled = enabled;
            m_Tracers[i].Play();
        }

        for (int i = 0; i < m_Impacts.Length; i++)
        {
            ParticleSystem.EmissionModule emission = m_Impacts[i].emission;
            emission.enabled = enabled;
        }
    }

    public void FireRandomImpact()
    {
        // The integer overload of Random.Range excludes the upper bound, so with 4 impacts the
        // index is 0 to 3.
        int index = Random.Range(0, m_Impacts.Length);

        // Null slots in the array are skipped instead of played.
        if (m_Impacts[index] != null)
        {
            m_Impacts[index].Play();
        }
    }
}

public class SoldiersShootingQTE : MonoBehaviour
{
    private const int MAX_AUDIO_LIMIT = 10;
    public Animator[] m_Soldiers;
    public GunshotImpactGroup[] m_GunshotImpactGroups;   
    public float m_ShootReloadTimer;
    public float m_ShootingDuration;
    public float m_ReloadDuration;
    public float m_ImpactFrequency;
    private float m_ImpactTimer;
    private int m_ActiveGroup = -1;
    [HideInInspector]
    public bool m_AreSoldiersShooting;

    public AudioSource m_AudioSource;
    public AudioSource m_ReloadVoice;
    public AudioSource m_ReloadSFX;

    public AudioClipHolder m_ThisAudioClipHolder;

    private int[] m_RepeatCounts;
    public int m_RepeatlessUntil = 1;
    private AudioClip m_LastClip;

    private void Awake()
    {
        // Every clip starts at -1, meaning it is free to pick. The array is indexed by the clip
        // index that PlayReloadVoice gets back, so its length follows the clip list.
        m_RepeatCounts = new int[m_ThisAudioClipHolder.m_AudioClips.Length];
        for(int i = 0; i < m_RepeatCounts.Length; i++)
        {
            m_RepeatCounts[i] = -1;
        }
    }
    private void Update()
    {
        // -1 means no active group, so the cycle is idle until ActivateGroup is called.
        if (m_ActiveGroup == -1)
            return;
        
        if (m_AreSoldiersShooting)
        {
            m_ShootReloadTimer += Time.deltaTime;

            // Soldiers are still shooting
            if (m_ShootReloadTimer > m_ShootingDuration)
            {
                // Shooting Time Over
                m_AreSoldiersShooting = false;
                DeactivateGroup(m_ActiveGroup);
                m_ShootReloadTimer = 0f;
            }

            // With m_ImpactFrequency 0.2 this gives about five impacts per second. At most one
            // fires per frame, and any time past the threshold is dropped by the reset.
            m_ImpactTimer += Time.deltaTime;

            // Fire Gun Shot Impacts
            if(m_ImpactTimer >= m_ImpactFrequency)
            {
                m_GunshotImpactGroups[m_ActiveGroup].FireRandomImpact();
                m_ImpactTimer = 0f;
            }
        }
        else
        {
            m_ShootReloadTimer += Time.deltaTime;

            // Soldiers are still reloading
            if (m_ShootReloadTimer > m_ReloadDuration)
            {
                m_AreSoldiersShooting = true;
                ActivateGroup(m_ActiveGroup);
                m_ShootReloadTimer = 0f;
            }
        }
    }

    public void ActivateGroup(int index)
    {
        // DeactivateAllGroups sets m_ActiveGroup to -1, so the assignment must come after it.
        DeactivateAllGroups();

        m_ActiveGroup = index;
        m_AreSoldiersShooting = true;
        m_GunshotImpactGroups[m_ActiveGroup].ToggleEmitters(true);
        m_AudioSource.Play();
    }

    public void DeactivateGroup(int index)
    {
        m_GunshotImpactGroups[index].ToggleEmitters(false);
        // Starts the AudioFadeOut.FadeOut coroutine on the gunfire source with a 0.5 value.
        StartCoroutine(AudioFadeOut.FadeOut(m_AudioSource, 0.5f));
        m_ReloadSFX.Play();
        PlayReloadVoice();
    }

    public void DeactivateAllGroups()
    {
        m_ActiveGroup = -1;
        for (int i = 0; i < m_GunshotImpactGroups.Length; i++)
        {
            m_GunshotImpactGroups[i].ToggleEmitters(false);
        }
    }

    public void PlayReloadVoice()
    {
        // With no holder or no clips, no voice line plays.
        if (m_ThisAudioClipHolder == null)
            return;

        if (m_ThisAudioClipHolder.m_AudioClips.Length < 1)
            return;

        AudioClip clip;

        int outIndex = 0;
        int count = 0;
        // Draws until it gets a clip whose count is -1. A picked clip goes to 0 and is raised to 1
        // by the loop below. With m_RepeatlessUntil 1 it is barred on the next call only, then
        // reset to -1.
        while (true)
        {
            clip = m_ThisAudioClipHolder.GetRandomAudioClip(ref outIndex);
            
            if (m_RepeatCounts[outIndex] == -1)
            {
                m_RepeatCounts[outIndex]++;
                break;
            }
            else
            {
                // After 11 failed draws, all clips are made free again and the previous clip is
                // played if it is still in the list.
                if (count == MAX_AUDIO_LIMIT)
                {
                    for (int i = 0; i < m_RepeatCounts.Length; i++)
                    {
                        m_RepeatCounts[i] = -1;
                    }

                    foreach (AudioClip ac in m_ThisAudioClipHolder.m_AudioClips)
                    {
                        if (ac == m_LastClip)
                        {
                            clip = ac;
                            break;
                        }
                    }
                    break;
                }
                count++;
            }
        }

        for (int i = 0; i < m_RepeatCounts.Length; i++)
        {
            if (m_RepeatCounts[i] == m_RepeatlessUntil)
                m_RepeatCounts[i] = -1;
            else if (m_RepeatCounts[i] != -1)
                m_RepeatCounts[i]++;
        }

        m_ReloadVoice.PlayOneShot(clip);
        m_LastClip = clip;
    }
}
