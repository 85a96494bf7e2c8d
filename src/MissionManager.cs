/*
 * Keeps the game's mission catalogue of episodes, chapters and scenes, and loads the AssetBundles
 * for episodes the player owns. Start picks a local XML catalogue (the saved copy, or the bundled
 * resource when the saved copy is missing or older), fetches a server catalogue, then downloads
 * bundles for owned episodes and runs InitializeCollection. The static lookups read the single
 * live instance in m_This and walk the nested lists in the same episode-chapter-scene order.
 * DownloadEpisode fetches a scene bundle and then its "_data" bundle, copies the server's episode
 * entry into the local catalogue, saves it to disk and reports through the static events.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Components call the static wrappers, which forward to the instance set in Awake; most wrappers
/// return a default when no instance exists.
/// </summary>
public class MissionManager : MonoBehaviour
{
    // Singleton
    public static MissionManager m_This = null;

    /// <summary>
    /// Callback signatures for the static download events: no arguments, an error text, a progress
    /// value, and a texture.
    /// </summary>
    public delegate void VoidDelegate();
    public delegate void ErrorDelegate(string error);
    public delegate void FloatDelegate(float progress);
    public delegate void ImageDelegate(Texture2D image);

    /// <summary>
    /// Raised once per DownloadEpisode call, after both bundles are stored and the catalogue is
    /// saved.
    /// </summary>
    public static event VoidDelegate OnDownloadComplete; // Event when download completed
    /// <summary>
    /// Reports combined progress from 0 to 1: the scene bundle fills the first half and the data
    /// bundle the second.
    /// </summary>
    public static event FloatDelegate OnDownloadProgress; // Event when download progress
    /// <summary>
    /// Receives the WWW error text of whichever bundle failed; nothing is saved in that case.
    /// </summary>
    public static event ErrorDelegate OnDownloadError; // Event when error in downloading

    // XML file
    public EpisodeCollection m_EpisodeCollection;
    /// <summary>
    /// URL of the server catalogue XML read in Start.
    /// </summary>
    public string m_MissionLink;
    /// <summary>
    /// Bundled catalogue used when no saved file exists, or when the saved file's version is below
    /// m_MissionVersion.
    /// </summary>
    public TextAsset m_MissionFile;
    /// <summary>
    /// Stays as assigned when the download in Start fails; UpdateEpisode, DownloadEpisode,
    /// IsLatestVersion and IsEpisodeAvailable index into it.
    /// </summary>
    public EpisodeCollection m_ServerEpisodeCollection; // received from server
    /// <summary>
    /// Version of the bundled catalogue; a saved file with a lower MissionVersion is replaced by
    /// m_MissionFile in Start.
    /// </summary>
    public int m_MissionVersion;

    /// <summary>
    /// Root of the catalogue XML; Start reads it with the root element name "EpisodeCollection".
    /// </summary>
    [System.Serializable()]
    public class EpisodeCollection
    {
        /// <summary>
        /// Episode position in this list is the episode number used by every index-based lookup and
        /// download call.
        /// </summary>
        [XmlArray("Episodes")]
        [XmlArrayItem("Episode", typeof(EpisodeData))]
        public List<EpisodeData> m_Episodes;

        /// <summary>
        /// Compared against m_MissionVersion in Start to decide whether the saved file is replaced.
        /// </summary>
        [XmlElement("MissionVersion")]
        public int m_MissionVersion; // mission version
    }

    /// <summary>
    /// One episode; it has chapters only once its content is owned, and InitializeCollection
    /// derives m_HasEpisode from that.
    /// </summary>
    [System.Serializable()]
    public class EpisodeData
    {
        [XmlArray("Chapters")]
        [XmlArrayItem("Chapter", typeof(ChapterData))]
        public List<ChapterData> m_Chapters;
        [XmlElement("EpisodeTitle")]
        public string m_EpisodeTitle;
        [XmlElement("EpisodeImage")]
        public string m_EpisodeImage;
        /// <summary>
        /// Base URL of the scene AssetBundle; the data bundle is fetched from this URL with "_data"
        /// appended.
        /// </summary>
        [XmlElement("DownloadLink")]
        public string m_DownloadLink;

        /// <summary>
        /// Passed as the cache version to LoadFromCacheOrDownload, so a higher number makes the
        /// bundle download again instead of coming from the cache.
        /// </summary>
        [XmlElement("Version")]
        public int m_Version;

        /// <summary>
        /// Public with no XML attribute, so XmlSerializer still writes it as an element named
        /// m_HasEpisode, and Start reads it back before InitializeCollection recomputes it.
        /// </summary>
        public bool m_HasEpisode = false;
    }

    [System.Serializable()]
    public class ChapterData
    {
        [XmlArray("Scenes")]
        [XmlArrayItem("Scene", typeof(SceneData))]
        public List<SceneData> m_Scenes;

        /// <summary>
        /// Chapter title; it is not used by any lookup in this class.
        /// </summary>
        [XmlElement("Title")]
        public string m_Title = string.Empty;
    }

    [System.Serializable()]
    public class SceneData
    {
        /// <summary>
        /// Element used for SceneName; lookups match on m_Scene instead.
        /// </summary>
        [XmlElement("SceneName")]
        public string m_SceneName;
        /// <summary>
        /// Returned by GetProgressDetail for a scene found by its Title.
        /// </summary>
        [XmlElement("SceneNumber")]
        public int m_SceneNumber;
        [XmlElement("SceneImage")]
        public string m_SceneImage;
        [XmlElement("LoadingImage")]
        public string m_LoadingImage;
        /// <summary>
        /// The "Title" element is the key every name lookup compares against.
        /// </summary>
        [XmlElement("Title")]
        public string m_Scene = string.Empty;
        [XmlElement("DefaultAct")]
        public string m_DefaultAct = string.Empty;
        /// <summary>
        /// XmlSerializer ignores NonSerialized and skips only XmlIgnore fields, so episode and
        /// chapter are also written to the saved file. InitializeCollection overwrites them with
        /// the scene's list positions.
        /// </summary>
        [System.NonSerialized]
        public int episode = -1;
        [System.NonSerialized]
        public int chapter = -1;
    }

    /// <summary>
    /// Loaded scene bundles keyed by download URL, so a reload of the same episode replaces its
    /// entry; OnDestroy unloads each one.
    /// </summary>
    private Dictionary<string, AssetBundle> m_AssetBundles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Data bundles keyed by download URL plus "_data".
    /// </summary>
    private Dictionary<string, AssetBundle> m_DataAssetBundles = new Dictionary<string, AssetBundle>();

    void Awake()
    {
        // The last instance to wake becomes the one used by every static wrapper.
        m_This = this;
    }

    void OnDestroy()
    {
        foreach (KeyValuePair<string, AssetBundle> kp in m_AssetBundles)
        {
            // Unload(true) also destroys objects already loaded from the bundle, so nothing from
            // these bundles stays valid after this component is destroyed.
            kp.Value.Unload(true);
        }

        foreach (KeyValuePair<string, AssetBundle> kp in m_DataAssetBundles)
        {
            kp.Value.Unload(true);
        }

        m_This = null;
    }

    /// <summary>
    /// Location of the saved catalogue; it is set in Start, so SaveCollectionXML needs Start to
    /// have run first.
    /// </summary>
    private string path;
    
	// Use this for initialization
    System.Collections.IEnumerator Start()
    {
        // Mission path ( Normal Persistent Path Cannot read to emulator version )
        path = Application.persistentDataPath + "/Mission.xml";

        // The explicit root attribute makes the serializer expect an "EpisodeCollection" element
        // for the saved file, the bundled file and the server response alike.
        XmlRootAttribute xRoot = new XmlRootAttribute();
        xRoot.ElementName = "EpisodeCollection";
        xRoot.IsNullable = true;
        XmlSerializer episodeSerializer = new XmlSerializer(typeof(EpisodeCollection), xRoot);

        // Reset mission from server
        if (PlayerPrefs.HasKey("First Time"))
        {
            // A missing key or a value of 0 both lead to a one-time reset: the saved catalogue and
            // the PreviewLabs preferences are deleted, and the flag is set to 1 so later launches
            // skip this block.
            if (PlayerPrefs.GetInt("First Time") == 0)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                    PreviewLabs.PlayerPrefs.DeleteAll();
                    PreviewLabs.PlayerPrefs.SystemDeleteAll();
                }
                // The flag is set even when no file existed, so the reset still runs only once.
                PlayerPrefs.SetInt("First Time", 1);
            }
        }
        else
        {
            if (File.Exists(path))
            {
                File.Delete(path);
                PreviewLabs.PlayerPrefs.DeleteAll();
                PreviewLabs.PlayerPrefs.SystemDeleteAll();
            }
            PlayerPrefs.SetInt("First Time", 1);
        }

        // At this point the saved file exists only if it survived the reset, which means it comes
        // from an earlier session.
        if (File.Exists(path))
        {
            string xmlContent = File.ReadAllText(path);
            using (StringReader sr = new StringReader(xmlContent))
            {
                // Deserialize throws on malformed XML, and nothing here catches it, so a corrupt
                // saved file ends the coroutine here.
                m_EpisodeCollection = episodeSerializer.Deserialize(sr) as EpisodeCollection;
                // Check if loaded version is outdated based on resource version
                if (m_MissionVersion > m_EpisodeCollection.m_MissionVersion)
                {
                    // Create latest mission file based on resource
                    File.WriteAllText(path, m_MissionFile.text);
                    // Load again
                    using (StringReader mf = new StringReader(m_MissionFile.text))
                    {
                        // For example, if m_MissionVersion is 3 and the saved file says 2, the
                        // bundled text overwrites the file and is parsed again; progress flags
                        // stored in the old file are lost.
                        m_EpisodeCollection = episodeSerializer.Deserialize(mf) as EpisodeCollection;
                    }
                }
            }
        }
        else
        {
            using (StringReader sr = new StringReader(m_MissionFile.text))
            {
                // The first-run path parses the bundled catalogue and then writes it out as the
                // saved copy.
                m_EpisodeCollection = episodeSerializer.Deserialize(sr) as EpisodeCollection;
            }
            File.WriteAllText(path, m_MissionFile.text);
        }
        
        // download latest mission file
        using (WWW missionWWW = new WWW(m_MissionLink))
        {
            // Waits for the download; on error nothing is parsed and the local catalogue still
            // drives the bundle loading below.
            yield return missionWWW;
            if (string.IsNullOrEmpty(missionWWW.error))
            {
                Debug.Log("Mission XML Loaded");
                using (StringReader sr = new StringReader(missionWWW.text))
                {
                    // Only the server copy is replaced; the local catalogue stays as it is until
                    // DownloadEpisode or UpdateEpisode copies entries across.
                    m_ServerEpisodeCollection = episodeSerializer.Deserialize(sr) as EpisodeCollection;
                }
            }
        }

        // load asset bundles
        for (int i = 0; i < m_EpisodeCollection.m_Episodes.Count; i++)
        {
            string episodeLink = m_EpisodeCollection.m_Episodes[i].m_DownloadLink;
            string episodeDataLink = episodeLink + "_data";
            // The local entry's version is the cache version, so owned episodes come from the
            // cache unless that version changes.
            int latestVersion = m_EpisodeCollection.m_Episodes[i].m_Version;
            // HasEpisode reads m_HasEpisode as stored in the XML, because InitializeCollection has
            // not run yet.
            if (!HasEpisode(i))
            {
                continue;
            }
            if (string.IsNullOrEmpty(episodeLink) || string.IsNullOrEmpty(episodeDataLink))
            {
                continue;
            }
            // The scene and data bundles are fetched one after another, each with its own error
            // check. A failure in one does not stop the other, and any failure is only skipped,
            // never reported.
            using (WWW episodeDL = WWW.LoadFromCacheOrDownload(episodeLink, latestVersion))
            {
                yield return episodeDL;

                if (string.IsNullOrEmpty(episodeDL.error))
                {
                    AssetBundle episodeBundle = episodeDL.assetBundle;

                    // Every asset is loaded up front so scenes can use them without waiting later.
                    episodeBundle.LoadAllAssets();

                    m_AssetBundles[episodeLink] = episodeBundle;
                }
            }
            using (WWW episodeDataDL = WWW.LoadFromCacheOrDownload(episodeDataLink, latestVersion))
            {
                yield return episodeDataDL;

                if (string.IsNullOrEmpty(episodeDataDL.error))
                {
                    AssetBundle episodeDataBundle = episodeDataDL.assetBundle;
                    episodeDataBundle.LoadAllAssets();

                    m_DataAssetBundles[episodeDataLink] = episodeDataBundle;
                }
            }
        }

        // Runs after all bundle loads, so index-based lookups see stamped episode and chapter
        // values only after Start finishes.
        InitializeCollection();
    }

    /// <summary>
    /// Returns null when no instance exists or when the index is out of range.
    /// </summary>
    public static SceneData GetSceneData(int missionIndex)
    {
        return m_This != null ? m_This._getSceneData(missionIndex) : null;
    }

    /// <summary>
    /// The index counts scenes in one flat sequence across all episodes and chapters. For example,
    /// with episode 0 holding chapters of 3 and 2 scenes, index 4 is episode 0, chapter 1, scene 1,
    /// and index 5 is the first scene of episode 1.
    /// </summary>
    SceneData _getSceneData(int missionIndex)
    {
        if (m_EpisodeCollection != null && m_EpisodeCollection.m_Episodes != null)
        {
            int count = -1;
            for (int i = 0; i < m_EpisodeCollection.m_Episodes.Count; i++)
            {
                // Episodes or chapters with null lists add nothing to the count, so an episode
                // that is not owned shifts no indices.
                if (m_EpisodeCollection.m_Episodes[i].m_Chapters != null)
                {
                    for (int j = 0; j < m_EpisodeCollection.m_Episodes[i].m_Chapters.Count; j++)
                    {
                        if (m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes != null)
                        {
                            for (int k = 0; k < m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes.Count; k++)
                            {
                                ++count;
                                if (count == missionIndex)
                                {
                                    return m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes[k];
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matches scene Title case-sensitively within one chapter and returns null for out-of-range
    /// indices; unlike the other wrappers it reads m_This without checking it first.
    /// </summary>
    public static SceneData GetSceneData(int episode, int chapter, string scene)
    {
        if(episode < m_This.m_EpisodeCollection.m_Episodes.Count && episode >= 0 &&
            chapter < m_This.m_EpisodeCollection.m_Episodes[episode].m_Chapters.Count && chapter >= 0)
        {
            int sIndex = m_This.m_EpisodeCollection.m_Episodes[episode].m_Chapters[chapter].m_Scenes.FindIndex(obj => obj.m_Scene == scene);
            if (sIndex >= 0)
            {
                return m_This.m_EpisodeCollection.m_Episodes[episode].m_Chapters[chapter].m_Scenes[sIndex];
            }
        }
        return null;
    }

    /// <summary>
    /// Inverse of GetSceneData(int): returns the flat index of the first scene whose Title matches,
    /// or -1.
    /// </summary>
    public static int GetSceneIndex(string sceneName)
    {
        return m_This != null ? m_This._getSceneIndex(sceneName) : -1;
    }

    int _getSceneIndex(string sceneName)
    {
        if (m_EpisodeCollection != null && m_EpisodeCollection.m_Episodes != null)
        {
            int count = -1;
            for(int i = 0; i < m_EpisodeCollection.m_Episodes.Count; i++)
            {
                if (m_EpisodeCollection.m_Episodes[i].m_Chapters != null)
                {
                    for (int j = 0; j < m_EpisodeCollection.m_Episodes[i].m_Chapters.Count; j++)
                    {
                        if (m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes != null)
                        {
                            for (int k = 0; k < m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes.Count; k++)
                            {
                                ++count;
                                // The comparison ignores case, so "Intro" and "intro" count as the
                                // same scene, and the first match in traversal order wins.
                                if(string.Compare(m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes[k].m_Scene, sceneName, true) == 0)
                                {
                                    return count;
                                }
                            }
                        }
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Like GetSceneIndex, but returns the position inside the matching scene's own chapter.
    /// </summary>
    public static int GetSceneIndexByChapter(string sceneName)
    {
        return m_This != null ? m_This._getSceneIndexByChapter(sceneName) : -1;
    }

    int _getSceneIndexByChapter(string sceneName)
    {
        if (m_EpisodeCollection != null && m_EpisodeCollection.m_Episodes != null)
        {
            int count = -1;
            for (int i = 0; i < m_EpisodeCollection.m_Episodes.Count; i++)
            {
                if (m_EpisodeCollection.m_Episodes[i].m_Chapters != null)
                {
                    for (int j = 0; j < m_EpisodeCollection.m_Episodes[i].m_Chapters.Count; j++)
                    {
                        if (m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes != null)
                        {
                            // The counter restarts for each chapter. A match at the third scene of
                            // any chapter gives 2, so the result does not say which chapter
                            // matched.
                            count = 0;
                            for (int k = 0; k < m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes.Count; k++)
                            {
                                if(string.Compare(m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes[k].m_Scene, sceneName, true) == 0)
                                {
                                    return count;
                                }
                                // The counter is raised after the comparison, so the first scene
                                // of a chapter is position 0.
                                ++count;
                            }
                        }
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Lists every scene Title in flat-index order, so a list position equals the index that
    /// GetSceneData(int) accepts.
    /// </summary>
    public static List<string> GetDevList()
    {
        return m_This != null ? m_This._getDevList() : new List<string>();
    }

    List<string> _getDevList()
    {
        List<string> returnedList = new List<string>();
        if (m_EpisodeCollection != null && m_EpisodeCollection.m_Episodes != null)
        {
            for (int i = 0; i < m_EpisodeCollection.m_Episodes.Count; i++)
            {
                if (m_EpisodeCollection.m_Episodes[i].m_Chapters != null)
                {
                    for (int j = 0; j < m_EpisodeCollection.m_Episodes[i].m_Chapters.Count; j++)
                    {
                        if (m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes != null)
                        {
                            for (int k = 0; k < m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes.Count; k++)
                            {
                                returnedList.Add(m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes[k].m_Scene);
                            }
                        }
                    }
                }
            }
        }
        return returnedList;
    }

    /// <summary>
    /// Returns the SceneNumber of the scene with this exact Title in the given chapter, or 0 when
    /// there is no instance, an index is out of range or no scene matches.
    /// </summary>
    public static int GetProgressDetail(int ep, int ch, string sc)
    {
        return m_This != null ? m_This._getProgressDetail(ep, ch, sc) : 0;
    }

    int _getProgressDetail(int ep, int ch, string sc)
    {
        if (m_EpisodeCollection == null)
        {
            return 0;
        }

        if (m_EpisodeCollection.m_Episodes == null || ep < 0 || ep >= m_EpisodeCollection.m_Episodes.Count)
        {
            return 0;
        }
        if (m_EpisodeCollection.m_Episodes[ep].m_Chapters == null || ch < 0 || ch >= m_EpisodeCollection.m_Episodes[ep].m_Chapters.Count)
        {
            return 0;
        }
        // Matching is case-sensitive here, unlike GetSceneIndex.
        int sIndex = m_EpisodeCollection.m_Episodes[ep].m_Chapters[ch].m_Scenes.FindIndex(obj => obj.m_Scene == sc);
        if (sIndex < 0)
        {
            return 0;
        }
        return m_EpisodeCollection.m_Episodes[ep].m_Chapters[ch].m_Scenes[sIndex].m_SceneNumber;
    }

    #region DOWNLOAD EPISODES
    /// <summary>
    /// Needs a live instance and a loaded server catalogue with entry ep, and ep must already exist
    /// locally, since the entry is replaced by index.
    /// </summary>
    public static void UpdateEpisode(int ep)
    {
        m_This._updateEpisode(ep);
    }

    void _updateEpisode(int ep)
    {
        // Builds a new episode from the server entry so the local catalogue does not share objects
        // with the server copy. Only the image, link, version, chapter titles and the scene fields
        // listed below are copied.
        EpisodeData epd = new EpisodeData();
        epd.m_EpisodeImage = m_ServerEpisodeCollection.m_Episodes[ep].m_EpisodeImage;
        epd.m_DownloadLink = m_ServerEpisodeCollection.m_Episodes[ep].m_DownloadLink;
        epd.m_Version = m_ServerEpisodeCollection.m_Episodes[ep].m_Version;
        epd.m_Chapters = new List<ChapterData>();
        foreach(ChapterData chp in m_ServerEpisodeCollection.m_Episodes[ep].m_Chapters)
        {
            ChapterData tChp = new ChapterData();
            tChp.m_Title = chp.m_Title;
            tChp.m_Scenes = new List<SceneData>();
            foreach(SceneData scn in chp.m_Scenes)
            {
                SceneData tScn = new SceneData();
                tScn.m_Scene = scn.m_Scene;
                tScn.m_DefaultAct = scn.m_DefaultAct;
                tScn.m_LoadingImage = scn.m_LoadingImage;
                tScn.chapter = scn.chapter;
                tScn.episode = scn.episode;
                tChp.m_Scenes.Add(tScn);
            }
            epd.m_Chapters.Add(tChp);
        }
        // m_HasEpisode keeps its default false here, and nothing in this method saves the
        // catalogue.
        m_EpisodeCollection.m_Episodes[ep] = epd;
    }

    /// <summary>
    /// Starts the download coroutine on the live instance; the result arrives later through the
    /// static events.
    /// </summary>
    public static void DownloadEpisode(int ep)
    {
        m_This._startDownloadEpisode(ep);
    }

    void _startDownloadEpisode(int ep)
    {
        StartCoroutine(_downloadEpisode(ep));
    }

    private System.Collections.IEnumerator _downloadEpisode(int ep)
    {
        // The server entry supplies the URL and cache version, so a higher server version forces a
        // fresh download.
        string episodeLink = m_ServerEpisodeCollection.m_Episodes[ep].m_DownloadLink;
        int latestVersion = m_ServerEpisodeCollection.m_Episodes[ep].m_Version;
        string episodeDataLink = episodeLink + "_data";

        // Bundles already loaded under the same URL are unloaded and removed first, because a
        // bundle cannot be loaded twice while it is still in memory.
        if(m_AssetBundles.ContainsKey(episodeLink))
        {
            m_AssetBundles[episodeLink].Unload(true);
            m_AssetBundles.Remove(episodeLink);
        }

        if (m_DataAssetBundles.ContainsKey(episodeDataLink))
        {
            m_DataAssetBundles[episodeDataLink].Unload(true);
            m_DataAssetBundles.Remove(episodeDataLink);
        }

        // download scene
        using (WWW episodeDL = WWW.LoadFromCacheOrDownload(episodeLink, latestVersion))
        {
            // Polled once per frame so the progress event can fire while the request runs.
            while(!episodeDL.isDone)
            {
                if (OnDownloadProgress != null)
                {
                    // Progress here is scaled to 0 to 0.5; a scene bundle at 0.6 reports 0.3.
                    OnDownloadProgress(episodeDL.progress * 0.5f);
                }
                yield return null;
            }

            string error = episodeDL.error;
            if (string.IsNullOrEmpty(error))
            {
                // download data
                using (WWW episodeDataDL = WWW.LoadFromCacheOrDownload(episodeDataLink, latestVersion))
                {
                    // The data bundle is requested only after the scene bundle succeeded.
                    while(!episodeDataDL.isDone)
                    {
                        if (OnDownloadProgress != null)
                        {
                            // Scaled to 0.5 to 1; a data bundle at 0.4 reports 0.5 + 0.2 = 0.7.
                            OnDownloadProgress(0.5f + episodeDataDL.progress * 0.5f);
                        }
                        yield return null;
                    }

                    string dataError = episodeDataDL.error;
                    if (string.IsNullOrEmpty(dataError))
                    {
                        // save asset bundles
                        AssetBundle episodeBundle = episodeDL.assetBundle;
                        AssetBundle episodeDataBundle = episodeDataDL.assetBundle;

                        // Both bundles are stored only when both downloads succeed; if the data
                        // bundle fails, the scene bundle is never stored and the earlier copy was
                        // already unloaded.
                        episodeBundle.LoadAllAssets();
                        episodeDataBundle.LoadAllAssets();

                        m_AssetBundles[episodeLink] = episodeBundle;
                        m_DataAssetBundles[episodeDataLink] = episodeDataBundle;

                        // update episode data
                        if (ep >= m_EpisodeCollection.m_Episodes.Count)
                        {
                            // Pads with empty episodes so the server entry can be appended at
                            // position ep. With 2 local episodes and ep 4, entries 2 and 3 are
                            // blank and the server entry becomes entry 4; the blank entries have
                            // null chapters, so InitializeCollection marks them not owned.
                            for (int i = m_EpisodeCollection.m_Episodes.Count; i < ep; i++)
                            {
                                m_EpisodeCollection.m_Episodes.Add(new EpisodeData());
                                m_EpisodeCollection.m_Episodes[i].m_HasEpisode = false;
                            }

                            // The local list now holds the server's own object, so the two
                            // catalogues share this episode from here on.
                            m_EpisodeCollection.m_Episodes.Add(m_ServerEpisodeCollection.m_Episodes[ep]);
                        }
                        else
                        {
                            m_EpisodeCollection.m_Episodes[ep] = m_ServerEpisodeCollection.m_Episodes[ep];
                        }

                        // initialize episode / missions
                        InitializeCollection();

                        // update episode full downloaded
                        m_This.m_EpisodeCollection.m_Episodes[ep].m_HasEpisode = true;
                        // save xml
                        SaveCollectionXML();

                        // success download complete
                        if (OnDownloadComplete != null)
                        {
                            OnDownloadComplete();
                        }
                    }
                    else
                    {
                        if (OnDownloadError != null)
                        {
                            // data download error
                            OnDownloadError(episodeDataDL.error);
                        }
                    }
                }
            }
            else
            {
                if (OnDownloadError != null)
                {
                    // scene download error
                    OnDownloadError(episodeDL.error);
                }
            }
        }
    }
    #endregion

    #region EPISODES / MISSIONS LOGIC CONTROL
    /// <summary>
    /// True only when both catalogues contain ep and their versions are equal; any mismatch, higher
    /// or lower, counts as outdated.
    /// </summary>
    public static bool IsLatestVersion(int ep)
    {
        return m_This != null ? m_This._isLatestVersion(ep) : false;
    }

    bool _isLatestVersion(int ep)
    {
        if(ep < m_EpisodeCollection.m_Episodes.Count && ep < m_ServerEpisodeCollection.m_Episodes.Count)
        {
            return m_EpisodeCollection.m_Episodes[ep].m_Version == m_ServerEpisodeCollection.m_Episodes[ep].m_Version;
        }
        return false;
    }

    public static bool IsEpisodeAvailable(int ep)
    {
        return m_This != null ? m_This._isEpisodeAvailable(ep) : false;
    }

    /// <summary>
    /// Checks only the upper bound against the server list; it does not say whether the episode is
    /// owned or downloaded.
    /// </summary>
    bool _isEpisodeAvailable(int ep)
    {
        return ep < m_This.m_ServerEpisodeCollection.m_Episodes.Count;
    }

    /// <summary>
    /// Returns the stored ownership flag, and false for indices past the end of the local list or
    /// when no instance exists.
    /// </summary>
    public static bool HasEpisode(int ep)
    {
        return m_This != null ? m_This._hasEpisode(ep) : false;
    }

    bool _hasEpisode(int ep)
    {
        if (m_EpisodeCollection.m_Episodes == null)
        {
            return false;
        }
        if (ep < m_This.m_EpisodeCollection.m_Episodes.Count)
        {
            return m_EpisodeCollection.m_Episodes[ep].m_HasEpisode;
        }
        return false;
    }
    #endregion

    #region SAVE
    /// <summary>
    /// Run after every catalogue change, because the index lookups and the ownership checks depend
    /// on the values it sets.
    /// </summary>
    void InitializeCollection()
    {
        // check all episodes, chapters, and scenes to confirm index relation
        if(m_EpisodeCollection != null && m_EpisodeCollection.m_Episodes != null)
        {
            for (int i = 0; i < m_EpisodeCollection.m_Episodes.Count; i++)
            {
                if (m_EpisodeCollection.m_Episodes[i].m_Chapters != null)
                {
                    // check has downloaded episode or not
                    if (m_EpisodeCollection.m_Episodes[i].m_Chapters.Count > 0)
                    {
                        m_EpisodeCollection.m_Episodes[i].m_HasEpisode = true;
                    }
                    else
                    {
                        m_EpisodeCollection.m_Episodes[i].m_HasEpisode = false;
                    }
                    for (int j = 0; j < m_EpisodeCollection.m_Episodes[i].m_Chapters.Count; j++)
                    {
                        if (m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes != null)
                        {
                            for (int k = 0; k < m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes.Count; k++)
                            {
                                // Stamps each scene with its current list positions so a SceneData
                                // found later can report its episode and chapter.
                                m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes[k].episode = i;
                                m_EpisodeCollection.m_Episodes[i].m_Chapters[j].m_Scenes[k].chapter = j;
                            }
                        }
                    }
                }
                else
                {
                    m_EpisodeCollection.m_Episodes[i].m_HasEpisode = false;
                }
            }
        }
    }

    /// <summary>
    /// Writes the whole local catalogue to the saved path, replacing the file; Start reads this
    /// file on the next launch.
    /// </summary>
    void SaveCollectionXML()
    {
        XmlSerializer sSaver = new XmlSerializer(typeof(EpisodeCollection));

        // FileMode.Create truncates any existing file, so the saved copy always matches memory
        // after a successful save.
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            sSaver.Serialize(fs, m_EpisodeCollection);
        }
    }
    #endregion
}
