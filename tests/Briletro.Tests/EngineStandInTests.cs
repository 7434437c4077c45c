using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;
	using Object = UnityEngine.Object;

	/// The engine stand-in's own logic that the jobs rest on: math, the transform hierarchy, the player loop.
	[Collection("Engine")]
	public class EngineStandInTests
	{
		static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4f, $"expected {expected}, got {actual}");

		[Fact]
		public void QuaternionFollowsUnityConventions()
		{
			Near(Vector3.right, Quaternion.Euler(0f, 90f, 0f) * Vector3.forward);
			Near(Vector3.up, Quaternion.AngleAxis(90f, Vector3.forward) * Vector3.right);
			Near(new Vector3(30f, 45f, 60f), Quaternion.Euler(30f, 45f, 60f).eulerAngles);
			Assert.True(Quaternion.LookRotation(Vector3.right) == Quaternion.Euler(0f, 90f, 0f));
			Near(Vector3.forward, Quaternion.Inverse(Quaternion.Euler(10f, 20f, 30f)) * (Quaternion.Euler(10f, 20f, 30f) * Vector3.forward));
		}

		[Fact]
		public void TransformComputesWorldPoseThroughParents()
		{
			EngineLoop.Reset();
			var parent = new GameObject("parent").transform;
			parent.position = new Vector3(1f, 0f, 0f);
			parent.rotation = Quaternion.Euler(0f, 90f, 0f);
			parent.localScale = new Vector3(2f, 2f, 2f);
			var child = new GameObject("child").transform;
			child.SetParent(parent, false);
			child.localPosition = new Vector3(1f, 0f, 0f);
			Near(new Vector3(1f, 0f, -2f), child.position);
			child.SetParent(null, true);
			Near(new Vector3(1f, 0f, -2f), child.position);
			Assert.Equal(0, parent.childCount);
		}

		class Probe : MonoBehaviour
		{
			public List<string> log = new List<string>();
			void Awake() => log.Add("Awake");
			void OnEnable() => log.Add("OnEnable");
			void Start() => log.Add("Start");
			void Update() => log.Add("Update");
			void LateUpdate() => log.Add("LateUpdate");
			void OnDisable() => log.Add("OnDisable");
			void OnDestroy() => log.Add("OnDestroy");

			public IEnumerator Routine()
			{
				log.Add("co0");
				yield return null;
				log.Add("co1");
				yield return StartCoroutine(Inner());
				log.Add("co3");
				yield return new WaitForSeconds(0.09f);
				log.Add("co4@" + Time.frameCount);
			}
			IEnumerator Inner()
			{
				yield return new WaitUntil(() => Time.frameCount >= 3);
				log.Add("co2@" + Time.frameCount);
			}
		}

		[Fact]
		public void PlayerLoopRunsLifecycleInUnityOrder()
		{
			EngineLoop.Reset();
			var go = new GameObject("probe");
			var p = go.AddComponent<Probe>();
			Assert.Equal(new[] { "Awake", "OnEnable" }, p.log);
			EngineLoop.Frame();
			Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate" }, p.log);
			go.SetActive(false);
			EngineLoop.Frame();
			Object.Destroy(go);
			Assert.True(go);
			EngineLoop.Frame();
			Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy" }, p.log);
			Assert.True(go == null && p == null);
		}

		[Fact]
		public void CoroutinesResumeOnTheirYields()
		{
			EngineLoop.Reset();
			var p = new GameObject("co").AddComponent<Probe>();
			p.StartCoroutine(p.Routine());
			Assert.Equal("co0", p.log[^1]);
			for (int i = 0; i < 8; i++) EngineLoop.Frame();
			p.log.RemoveAll(s => !s.StartsWith("co"));
			// frame 1: co1, inner waits until frame 3; outer resumes the frame after; 0.09 s ends within 3 frames of 1/30 s
			Assert.Equal(new[] { "co0", "co1", "co2@3", "co3", "co4@7" }, p.log);
		}
	
		class Holder : MonoBehaviour
		{
			public Transform part;
			[SerializeField] List<Text> texts = new List<Text>();
			public List<Text> Texts => texts;
		}

		[Fact]
		public void InstantiatePointsCopiedReferencesAtTheCopies()
		{
			EngineLoop.Reset();
			var root = new GameObject("item");
			var holder = root.AddComponent<Holder>();
			var child = new GameObject("label", typeof(RectTransform));
			child.transform.SetParent(root.transform, false);
			holder.part = child.transform;
			holder.Texts.Add(child.AddComponent<Text>());
			holder.Texts[0].text = "hello";
			var copy = Object.Instantiate(holder);
			Assert.Equal("item(Clone)", copy.name);
			Assert.Same(copy.transform.GetChild(0), copy.part);
			Assert.Same(copy.transform.GetChild(0).GetComponent<Text>(), copy.Texts[0]);
			Assert.Equal("hello", copy.Texts[0].text);
		}

		[Fact]
		public void PointerClickReachesButtonWhileInteractable()
		{
			EngineLoop.Reset();
			new GameObject("EventSystem").AddComponent<EventSystem>();
			var canvas = new GameObject("Canvas").AddComponent<Canvas>();
			var go = new GameObject("OK", typeof(RectTransform));
			go.transform.SetParent(canvas.transform, false);
			((RectTransform)go.transform).anchoredPosition = new Vector2(200f, -100f);
			go.AddComponent<RawImage>();
			var button = go.AddComponent<Button>();
			int clicks = 0;
			button.onClick.AddListener(() => clicks++);
			Assert.True(EngineLoop.Click(go));
			Assert.Same(go, EngineLoop.ClickAt(new Vector2(Screen.width / 2 + 200f, Screen.height / 2 - 100f)));
			Assert.Null(EngineLoop.ClickAt(new Vector2(10f, 10f)));
			button.interactable = false;
			EngineLoop.Click(go);
			Assert.Equal(2, clicks);
		}
	}
}
