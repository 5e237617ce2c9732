/*
 * Builds in code the objects a game scene would hold, sets each script's fields, and advances them
 * in fixed steps of FrameTime through Engine.RunFrame. Engine.Reset comes first because the scene
 * list, coroutines and prefab registry are static and would otherwise keep objects from an earlier
 * level. Nothing is awoken while building, so each Awake, and the Inst singletons it sets, waits
 * for the first frame. That is why Main runs a second before it uses CPlayerUI.Inst.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: builds the level that a Unity scene would hold and runs its frames.
/// </summary>
public class CExample
{
	/// <summary>
	/// A sixteenth of a second is exact in binary, so Time.time sums without drift: Run(1) is 16
	/// frames and Run(2) is 32.
	/// </summary>
	public const float FrameTime = 1f / 16;

	public CCodigoAnim _falling;
	public CLightTube _tube;
	public CWaterDrops _drops;
	public CStepPlayer _steps;

	public CExample()
	{
		Engine.Reset();
		string[] steps = Enumerable.Range(0, 16).Select(i => "paso" + i).ToArray();
		// Every clip lasts one second, so a looping source wraps every 16 frames; clips[0] and
		// clips[1] must stay the two played below.
		AudioClip[] clips = new[] { "musica", "zumbido", "tubomal", "agarrecuadro", "agarredibujo", "gota1", "gota2" }.Concat(steps).Select(clip => new AudioClip { name = clip, length = 1 }).ToArray();
		AudioManager audio = Make<AudioManager>("Audio", typeof(AudioSource));
		audio._clips = clips;
		audio._music = Play(audio.GetComponent<AudioSource>(), clips[0]);
		Play(Make<AudioSource>("Zumbido", typeof(testAudio)), clips[1]);

		_steps = Make<CStepPlayer>("Player");
		_steps.transform.position = new Vector3(2, 1, 0);
		_steps.steps = steps;
		_steps._simple = false;
		Make<CLevelManager>("Level")._player = _steps.gameObject;
		Make<CInput>("Input");
		CanvasGroup cover = Make<CanvasGroup>("Cover");
		Make<CTransitionManager>("Transition")._cover = cover;

		Make<CItemManager>("Items");
		// Both llave and llave2 are Keys; Resources.Add pulls each prefab out of the scene, so
		// frames and FindObjectsOfType skip it.
		foreach (string name in new[] { "llave", "cuadro", "llave2" })
		{
			CKeyItem item = Make<CKeyItem>(name, typeof(SpriteRenderer));
			item._itemType = name == "cuadro" ? ItemType.Picture : ItemType.Key;
			item.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
			Resources.Add("Items/" + name, item.gameObject);
		}

		CPlayerUI ui = Make<CPlayerUI>("Canvas", typeof(RectTransform));
		// The template image is the strip's first child, so clones added later sit at index 1
		// onward, which Strip relies on.
		ui._imgAsset = MakeImage("Preview", Make<RectTransform>("Strip"), 1).gameObject;
		ui._imgAsset.transform.parent.SetParent(ui.transform);
		ui._imgAsset.AddComponent<CItemPreview>();
		ui._imgAsset.rectTransform().anchoredPosition3D = new Vector3(-300, 200, 0);
		ui._imgAsset.transform.localScale = new Vector3(2, 2, 2);
		ui._fondo = MakeImage("Fondo", ui.transform, 0);
		ui._cuadro = MakeImage("Cuadro", ui.transform, 1);
		ui._cuadro.rectTransform.anchoredPosition3D = new Vector3(0, 50, 0);
		ui._cuadro.rectTransform.rotation = new Quaternion(0, 0, 0.258819f, 0.9659258f);
		ui._dibujo = MakeImage("Dibujo", ui.transform, 1);
		ui._titulo = MakeImage("Titulo", ui.transform, 0);
		ui._devs = Make<CanvasGroup>("Devs");
		ui._devs.alpha = cover.alpha = 0;
		ui._cuadroAnimCurve = ui._cuadroSideMoveCurve = AnimationCurve.Linear(0, 0, 1, 1);

		_falling = Make<CCodigoAnim>("Jarron");
		_falling.transform.position = new Vector3(0, 3, 0);
		_falling._grav = new Vector3(0, -10, 0);
		_falling._minY = -1;

		_tube = Make<CLightTube>("Tubo", typeof(SpriteRenderer));
		_tube._minWait = _tube._minTimes = 1;
		_tube._maxWait = _tube._maxTimes = 3;
		_tube._waitBetweenFlickers = 0.125f;

		_drops = Make<CWaterDrops>("Gotera");
		_drops.transform.position = new Vector3(1, 3, 0);
		_drops._offset = 0.5f;
		_drops._sfxGotas = new[] { "gota1", "gota2" };
		ParticleSystem particles = Make<ParticleSystem>("Gotas");
		particles.transform.SetParent(_drops.transform);
		particles.main.duration = 2;
	}

	static T Make<T>(string name, params Type[] others) where T : Component
	{
		// Listing T first makes GetComponent<T> return it; a listed RectTransform stops the
		// default Transform, so transform is that RectTransform.
		return new GameObject(name, others.Prepend(typeof(T)).ToArray()).GetComponent<T>();
	}

	static AudioSource Play(AudioSource source, AudioClip clip)
	{
		source.clip = clip;
		source.loop = true;
		source.Play();
		return source;
	}

	static Image MakeImage(string name, Transform parent, float alpha)
	{
		Image image = Make<Image>(name, typeof(RectTransform));
		image.transform.SetParent(parent);
		// Color is a struct, so WithAlpha changes a copy that must be assigned back.
		image.color = image.color.WithAlpha(alpha);
		return image;
	}

	public void Run(float seconds)
	{
		// Rounds up: Run(0.1) compares i with 1.6 and runs 2 frames, while Run(FrameTime) runs
		// exactly one.
		for (int i = 0; i < seconds / FrameTime; i++)
			Engine.RunFrame(FrameTime);
	}

	public static string Strip()
	{
		Transform strip = CPlayerUI.Inst._imgAsset.transform.parent;
		string slots = "";
		// Starts at 1 to skip the template, whose sprite stays null; each slot prints as its name
		// plus its position, such as llave(-300, 200, 0).
		for (int i = 1; i < strip.childCount; i++)
			slots += strip.GetChild(i).GetComponent<Image>().sprite.name + strip.GetChild(i).rectTransform().anchoredPosition3D + " ";
		return slots;
	}

	static void Main()
	{
		CExample level = new CExample();
		level.Run(1);
		Debug.Log("falling object at " + level._falling.transform.position + ", enabled: " + level._falling.enabled);
		CPlayerUI.Inst.AddItem(ItemType.Key);
		CPlayerUI.Inst.AddItem(ItemType.Picture);
		CPlayerUI.Inst.AddItem(ItemType.Key);
		Debug.Log("AddItem Key, Picture, Key: " + Strip());
		CPlayerUI.Inst.RemoveItem(ItemType.Key);
		Debug.Log("RemoveItem Key: " + Strip());
		CItemManager.Inst.SpawnItem(ItemType.Picture, new Vector3(5, 0, 0));
		// Prefabs are out of the scene, so the only CKeyItem found is the spawned copy.
		Debug.Log("spawned at " + GameObject.FindObjectsOfType<CKeyItem>()[0].transform.position);
		try
		{
			CItemManager.Inst.GetItem(ItemType.Drawing);
		}
		catch (KeyNotFoundException)
		{
			Debug.Log("no prefab has type Drawing");
		}
		level._steps.OnTriggerStep();
		CPlayerUI.Inst.TriggerEndingScene();
		level.Run(15);
		Debug.Log("epilogue shown; pressing Accept");
		// The press holds until the end of the next frame, when RunFrame clears it.
		Input.PressButton("Submit");
		while (SceneManager.loadedScene != 0)
			Engine.RunFrame(FrameTime);
	}
}
