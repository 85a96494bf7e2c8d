/*
 * Checks components that act every frame or on an event. Each test adds them through Add with
 * fields set before Awake, moves or sets their inputs, advances time with Host.Frame or
 * Host.Frames, and compares positions with Near, within 0.001, and rotations and colours with
 * their == operators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TC = MatchTargetTransformComponent.TransformComponent;
using FP = MatchRootMotionTransform.FollowProperty;

public class ComponentTests : EngineTest
{
	class ExposureProbe : Exposure { public Material M => material; }
	class RenderProbe : MonoBehaviour
	{
		public bool fog; public RenderTexture dest;
		void OnRenderImage(RenderTexture s, RenderTexture d) { fog = RenderSettings.fog; dest = d; }
	}

	static void Near(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 1e-3f, e + " vs " + a);

	static Transform At(float x, float y, float z, Vector3 euler = default)
	{
		Transform t = new GameObject("t").transform;
		t.position = new Vector3(x, y, z);
		t.eulerAngles = euler;
		return t;
	}

	[Fact]
	public void AnimatorsWaitLoopPingPongEaseAndCallBackOnce()
	{
		int calls = 0;
		FloatAnimator f = new FloatAnimator();
		Assert.False(f.Updatable());
		// The outputs fit a 0.5 s wait and then a linear 1 s run from 2 to 6 and back: at 0.75 s
		// the run is 0.25 s in, 2 + 0.25·4 = 3; at 1.75 s it is on the way back, 6 − 0.25·4 = 5;
		// at 2.75 s it has ended at 2 and called back once.
		f.Set(Tweener.EaseType.Linear, 1f, 0.5f, 2f, 6f, 1, true, () => calls++);
		Assert.Equal(new[] { 2f, 3f, 5f, 2f }, new[] { 0.25f, 0.5f, 1f, 1f }.Select(f.Update));
		Assert.Equal(1, calls);
		Assert.False(f.Updatable());
		f.Update(1f);
		Assert.Equal(1, calls);
		// With count 2 and no ping-pong, 2.5 s gives 0.5 and the animator still runs; at 3 s it
		// reads 1 and stops, three 1 s passes in all.
		f.Set(Tweener.EaseType.Linear, 1f, 0f, 0f, 1f, 2, false, null);
		Assert.Equal(0.5f, f.Update(2.5f));
		Assert.True(f.Updatable() && f.Update(0.5f) == 1f && !f.Updatable());
		ColorAnimator c = new ColorAnimator();
		c.Set(Tweener.EaseType.ExponentialOut, 1f, 0f, Color.red, Color.blue);
		// Half-way, ExponentialOut gives 1 − 2^(−10·0.5) = 0.96875 of the way from red to blue,
		// leaving 0.03125 of red.
		Assert.True(c.Update(0.5f) == new Color(0.03125f, 0f, 0.96875f));
		Assert.True(c.Update(0.5f) == Color.blue && !c.Updatable());
	}

	[Fact]
	public void MatchTargetCopiesEachComponentKindWithTheKeptOffset()
	{
		Transform target = At(1, 2, 3, new Vector3(10, 20, 30));
		target.localScale = new Vector3(2, 3, 4);
		var all = Add<MatchTargetTransformComponent>(m => { m.transform.position = new Vector3(5, 5, 5); m.m_TargetTransform = target; m.m_KeepOffset = true; m.m_ComponentsToTrack = (TC[])Enum.GetValues(typeof(TC)); });
		var some = Add<MatchTargetTransformComponent>(m => { m.transform.position = new Vector3(5, 5, 5); m.m_TargetTransform = target; m.m_ComponentsToTrack = new[] { TC.PositionY, TC.RotationZ, TC.ScaleX }; });
		target.position = new Vector3(0, 1, 0);
		Host.Frame();
		// all began (4, 3, 2) from the target and keeps that offset, (0, 1, 0) + (4, 3, 2) = (4,
		// 4, 2), while its rotation and scale equal the target's, so those are copied without
		// offset.
		Near(new Vector3(4, 4, 2), all.transform.position);
		Assert.True(all.transform.rotation == target.rotation);
		Near(new Vector3(2, 3, 4), all.transform.localScale);
		Near(new Vector3(5, 1, 5), some.transform.position);
		Assert.True(some.transform.rotation == Quaternion.Euler(0, 0, 30));
		Near(new Vector3(2, 1, 1), some.transform.localScale);
	}

	[Fact]
	public void RootMotionFollowsEachAxisFlag()
	{
		var anim = Add<Animator>(a => { a.transform.position = Vector3.one; a.bodyPosition = new Vector3(2, 3, 4); a.bodyRotation = Quaternion.Euler(10, 20, 30); });
		var a1 = Add<MatchRootMotionTransform>(m => { m.transform.position = new Vector3(0, 5, 0); m.m_Animator = anim; m.m_KeepOffset = true; m.m_ComponentsToFollow = FP.PositionX | FP.PositionZ | FP.RotationY; });
		var a2 = Add<MatchRootMotionTransform>(m => { m.transform.position = new Vector3(0, 5, 0); m.m_Animator = anim; m.m_ComponentsToFollow = FP.PositionY | FP.RotationX | FP.RotationZ; });
		Host.Frame();
		// a1 keeps its offset from the Animator's own position, (0, 5, 0) − (1, 1, 1) = (−1, 4,
		// −1), on x and z of the body position: 2 − 1 = 1 and 4 − 1 = 3, with y left at 5; of the
		// rotation only y is taken.
		Near(new Vector3(1, 5, 3), a1.transform.position);
		Near(new Vector3(0, 20, 0), a1.transform.eulerAngles);
		Near(new Vector3(0, 3, 0), a2.transform.position);
		Near(new Vector3(10, 0, 30), a2.transform.eulerAngles);
	}

	[Fact]
	public void JointOffsetAndAveragePositionFollow()
	{
		Transform parent = At(1, 0, 0), joint = At(1, 0, 2, new Vector3(0, 0, 45));
		var j = Add<AttachmentJointOffset>(a => { a.m_AttachmentJoint = joint; a.m_Parent = parent; });
		var avg = Add<AveragePosition>(a => { a.m_Transforms = new[] { parent, joint }; a.m_Offset = Vector3.up; });
		parent.position = new Vector3(5, 0, 0);
		parent.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		// The joint sat (0, 0, 2) from the parent; once the parent turns 90° about y and moves to
		// (5, 0, 0), that offset becomes (2, 0, 0), putting the component at (7, 0, 0).
		Near(new Vector3(7, 0, 0), j.transform.position);
		Assert.True(j.transform.rotation == joint.rotation);
		Near(new Vector3(3, 1, 1), avg.transform.position);
	}

	[Fact]
	public void DockUIElementSitsAtEachDockLocation()
	{
		var cam = Add<Camera>(c => c.transform.position = new Vector3(1, 2, 3));
		var dock = Add<DockUIElement>(d => { d.m_RenderCamera = cam; d.m_DockLocationOffset = new Vector3(Screen.width, Screen.height) * 0.1f; });
		float h = Mathf.Tan(30f * Mathf.Deg2Rad) * 0.5f, w = h * Screen.width / Screen.height;
		for (int i = 0; i < 9; i++)
		{
			dock.m_DockLocation = (DockUIElement.DockLocation)i;
			Host.Frame();
			// The locations run row by row from the top, left to right: column i % 3 sits at −w, 0
			// or +w and row i / 3 at +h, 0 or −h, and the tenth-of-screen offset adds 0.2 w and
			// 0.2 h; for the centre, i = 4, that is (1 + 0.2 w, 2 + 0.2 h, 3.5).
			Near(new Vector3(1 + (i % 3 - 0.8f) * w, 2 + (1.2f - i / 3) * h, 3.5f), dock.transform.position);
		}
	}

	[Fact]
	public void BillboardsFaceThePlayerCameraOrElseTheMainCamera()
	{
		CameraControlBase.m_ShakeMagnitude = 0f;
		var player = Add<PlayerCamera>(p => p.transform.position = new Vector3(5, 0, 0));
		var plane = Add<BillboardPlane>();
		var hor = Add<CameraFacingHorizontalBillboard>();
		Host.Frame();
		Near(Vector3.right, plane.transform.forward);
		Near(Vector3.right, hor.transform.up);
		Near(Vector3.forward, hor.transform.forward);
		UnityEngine.Object.DestroyImmediate(player.gameObject);
		Add<Camera>(c => { c.tag = "MainCamera"; c.transform.position = new Vector3(0, -5, 0); });
		Host.Frame();
		// With the player camera gone and a main camera below, the horizontal billboard's up turns
		// down toward it while the plane's forward stays on +x, and nothing logs an exception.
		Near(Vector3.right, plane.transform.forward);
		Near(Vector3.down, hor.transform.up);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	static void Bobs(List<Vector3> p, Vector3 start, float amp)
	{
		Assert.All(p, v => Assert.True(v.x == start.x && v.z == start.z && Mathf.Abs(v.y - start.y) <= amp + 1e-5f));
		Assert.True(p.Max(v => v.y) - p.Min(v => v.y) > amp * 1.98f);
	}

	[Fact]
	public void FloatmotionsBobAroundTheirStart()
	{
		var f = Add<Floatmotion>(m => m.transform.position = new Vector3(1, 2, 3));
		var u = Add<FloatmotionUI>();
		List<Vector3> a = new List<Vector3>(), b = new List<Vector3>();
		for (int i = 0; i < 450; i++)
		{
			Host.Frame();
			a.Add(f.transform.position);
			b.Add(u.transform.position);
		}
		Bobs(a, new Vector3(1, 2, 3), 0.1f);
		Bobs(b, Vector3.zero, 0.035f);
	}

	[Fact]
	public void FlickerAlternatesAndLensFlarePingPongs()
	{
		var light = Add<Light>();
		Add<CattleProdFlicker>(c => c.m_Light = light);
		var flare = Add<LensFlare>();
		Add<LensFlareBrightness>(l => l.m_LensFlare = flare);
		for (int i = 1; i <= 4; i++)
		{
			Host.Frame(0.25f);
			Assert.InRange(light.intensity, i % 2 == 1 ? 0f : 7.5f, i % 2 == 1 ? 0.1f : 8f);
			Assert.Equal(new[] { 1f, 2f, 1f, 0f }[i - 1], flare.brightness, 4);
		}
		Host.Frame(0.04f);
		Assert.InRange(light.intensity, 7.5f, 8f);
	}

	[Fact]
	public void InkScrollsItsOwnMaterialAndRestarts()
	{
		var r = Add<MeshRenderer>();
		Material shared = new Material(Shader.Find("ink"));
		r.sharedMaterial = shared;
		Add<InkScrollMovement>(m => m.m_TimeSpeed = 1f, r.gameObject);
		// The value rises 0.25 per 0.25 s at speed 1 and wraps from 1 to 0; it is written on
		// r.material, Unity's per-renderer copy, so the shared material never gets the property.
		Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 0f, 0.25f }, Enumerable.Range(0, 5).Select(_ => { Host.Frame(0.25f); return r.material.GetFloat("_DistortionScrollX"); }));
		Assert.False(shared.HasProperty("_DistortionScrollX"));
	}

	[Fact]
	public void CameraTurnsFogOffWhileRenderingAndExposureBlits()
	{
		var cam = Add<Camera>();
		Add<CameraFogDisable>(null, cam.gameObject);
		var probe = Add<RenderProbe>(null, cam.gameObject);
		var ex = Add<ExposureProbe>(e => e.m_Exposure = 1.5f, cam.gameObject);
		RenderSettings.fog = true;
		Host.Frame();
		Assert.False(probe.fog);
		Assert.True(RenderSettings.fog);
		Assert.Equal(1.5f, ex.M.GetFloat("_Exposure"));
		Assert.Same(probe.dest, RenderTexture.active);
	}

	[Fact]
	public void PostRenderDrawsEveryStaticCrowdIntoTheTarget()
	{
		var crowds = Enumerable.Range(0, 3).Select(_ => Add<CrowdEntityAllocator>()).ToArray();
		crowds[2].enabled = false;
		CameraPreRender.targetTexture = new RenderTexture(8, 8, 0);
		CameraPreRender.m_RenderComplete = true;
		CameraPreRender.PostRender();
		Assert.Equal(new[] { 1, 1, 0 }, crowds.Select(c => c.m_DrawCount));
		Assert.Same(CameraPreRender.targetTexture, RenderTexture.active);
		Assert.False(CameraPreRender.m_RenderComplete);
	}

	[Fact]
	public void TimedEffectsDestroyFadeAndSetTheFrameRate()
	{
		Add<FxTest>();
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(60, Application.targetFrameRate);
		var d = Add<DestroyAfterXSeconds>(x => x.m_DestroyAfterXSeconds = 1f);
		AudioSource music = Add<AudioSource>(), mute = Add<AudioSource>();
		music.Play();
		mute.Play();
		mute.volume = 0f;
		var mm = Add<MusicManager>(m => m.m_Music = music);
		MusicManager.TransitionToSilence(1f);
		mm.StartCoroutine(AudioFadeOut.FadeOut(mute, 1f));
		Assert.False(mute.isPlaying);
		Host.Frames(4, 0.25f);
		// At the 1 s mark the object still lives and the music plays at volume 0; one more 0.25 s
		// frame destroys the object, stops the music and puts its volume back to 1.
		Assert.True(d && music.isPlaying && music.volume == 0f);
		Host.Frame(0.25f);
		Assert.False(d);
		Assert.False(music.isPlaying);
		Assert.Equal(1f, music.volume);
	}

	[Fact]
	public void ButtonColoursOnPressResetAndDisable()
	{
		Color hover = new Color(0.996f, 0.757f, 0f), normal = new Color(0.973f, 0.957f, 0.902f);
		Text text = Add<Text>();
		Image image = Add<Image>(i => i.color = Color.black);
		Button button = Add<Button>();
		var b = Add<ButtonColorOnPressed>(x => { x.m_Button = button; x.m_Text = text; x.m_Image = image; });
		void Is(Color t, Color i) => Assert.True(text.color == t && image.color == i, text.color + " " + image.color);
		Is(normal, Color.white);
		// A click paints both in the hover colour; Reset, and also disabling the component, return
		// them to normal and white, and once the component is destroyed a click changes nothing.
		button.onClick.Invoke();
		Is(hover, hover);
		b.Reset();
		Is(normal, Color.white);
		button.onClick.Invoke();
		b.enabled = false;
		Is(normal, Color.white);
		UnityEngine.Object.DestroyImmediate(b);
		button.onClick.Invoke();
		Is(normal, Color.white);
	}
}
