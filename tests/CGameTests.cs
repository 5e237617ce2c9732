/*
 * Checks the level's behaviour through positions, flags, and the play and stop lines that the
 * engine prints. Each test gets a new instance, so the CExample built in the field resets the
 * static scene. The constructor then routes Console output into _log and runs one frame, so every
 * Awake has run. Count applies a regular expression to everything logged since then.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CGameTests
{
	/// <summary>
	/// Field initializers run before the constructor body, so the music and hum play lines printed
	/// while building never reach _log.
	/// </summary>
	CExample _level = new CExample();
	StringWriter _log = new StringWriter();

	public CGameTests()
	{
		System.Console.SetOut(_log);
		_level.Run(CExample.FrameTime);
	}

	int Count(string pattern)
	{
		return Regex.Matches(_log.ToString(), pattern).Count;
	}

	[Fact]
	public void FallingObjectRestsAtMinY()
	{
		_level.Run(2);
		Assert.Equal(new Vector3(0, -1, 0), _level._falling.transform.position);
		Assert.False(_level._falling.enabled);
	}

	[Fact]
	public void CatalogueKeepsTheFirstPrefabOfEachTypeAndNoOther()
	{
		Assert.Equal("cuadro", CItemManager.Inst.GetItem(ItemType.Picture).GetSprite().name);
		Assert.Equal("llave", CItemManager.Inst.GetItem(ItemType.Key).GetSprite().name);
		Assert.Throws<KeyNotFoundException>(() => CItemManager.Inst.GetItem(ItemType.Drawing));
	}

	[Fact]
	public void SpawnItemPutsACopyOfThePrefabAtThePlace()
	{
		CItemManager.Inst.SpawnItem(ItemType.Picture, new Vector3(5, 0, 0));
		CKeyItem item = GameObject.FindObjectsOfType<CKeyItem>().Single();
		Assert.Equal(new Vector3(5, 0, 0), item.transform.position);
		Assert.Equal("cuadro", item.GetSprite().name);
	}

	[Fact]
	public void StripShowsClonesOfTheTemplateAndRemoveTakesTheFirstOfAType()
	{
		CPlayerUI.Inst.AddItem(ItemType.Key);
		CPlayerUI.Inst.AddItem(ItemType.Picture);
		CPlayerUI.Inst.AddItem(ItemType.Key);
		// Slots are expected 30 units apart, starting from the template's position of -300.
		Assert.Equal("llave(-300, 200, 0) cuadro(-270, 200, 0) llave(-240, 200, 0) ", CExample.Strip());
		Transform preview = CPlayerUI.Inst._imgAsset.transform.parent.GetChild(2);
		Assert.Equal(Vector3.one, preview.localScale);
		Assert.True(preview.gameObject.activeInHierarchy);
		Assert.Null(CPlayerUI.Inst._imgAsset.GetComponent<UnityEngine.UI.Image>().sprite);
		CPlayerUI.Inst.RemoveItem(ItemType.Key);
		// The expected string shows the later slots moved up into the freed positions.
		Assert.Equal("cuadro(-300, 200, 0) llave(-270, 200, 0) ", CExample.Strip());
	}

	[Fact]
	public void EpilogueLoadsSceneZeroOnlyAfterAcceptAndACoveredScreen()
	{
		CPlayerUI ui = CPlayerUI.Inst;
		Quaternion layout = ui._cuadro.rectTransform.rotation;
		ui.TriggerEndingScene();
		Assert.Equal(1, Count("stop musica"));
		_level.Run(20);
		Assert.Equal(1, Count(@"play agarrecuadro at \(2, 1, 0\)"));
		Assert.Equal(1, Count(@"play agarredibujo at \(2, 1, 0\)"));
		Assert.Equal(new Vector3(400, 50, 0), ui._cuadro.rectTransform.anchoredPosition3D);
		Assert.Equal(layout.z, ui._cuadro.rectTransform.rotation.z, 5);
		Assert.Equal(new Vector3(0, 0, 0), ui._dibujo.rectTransform.anchoredPosition3D);
		Assert.Equal(new[] { 0f, 1, 1, 1 }, new[] { ui._cuadro.color.a, ui._fondo.color.a, ui._titulo.color.a, ui._devs.alpha });
		// -1 is the value Reset leaves, so no scene has been asked for yet.
		Assert.Equal(-1, SceneManager.loadedScene);
		Input.PressButton("Submit");
		_level.Run(0.5f);
		Assert.Equal(-1, SceneManager.loadedScene);
		// Half a second after Accept is too soon; the load is expected within the next second, the
		// time the cover takes to fade in at a _transitionTime of 1.
		_level.Run(1);
		Assert.Equal(0, SceneManager.loadedScene);
	}

	[Fact]
	public void TubeLightFlickersABurstThenStaysDark()
	{
		_level = new CExample();
		_level._tube._minTimes = _level._tube._maxTimes = 2;
		_level._tube._maxWait = _level._tube._minWait;
		string lit = "";
		for (int i = 0; i < 25; i++)
		{
			_level.Run(CExample.FrameTime);
			// One character per frame: 1 while the tube's renderer is enabled.
			lit += _level._tube.GetComponent<SpriteRenderer>().enabled ? 1 : 0;
		}
		Assert.Equal("1100110000000000000000001", lit);
		AudioSource hum = GameObject.FindObjectsOfType<AudioSource>().Single(s => s.clip.name == "tubomal");
		Assert.True(hum.loop && hum.isPlaying);
		Assert.Equal(new[] { 0f, 5 }, new[] { hum.minDistance, hum.maxDistance });
	}

	[Fact]
	public void RandomIntBetweenIncludesBothEnds()
	{
		// A hundred draws of 2 or 3 should yield both values, which fails if the upper end were
		// excluded.
		Assert.Equal(new[] { 2, 3 }, Enumerable.Range(0, 100).Select(i => ArrowMath.RandomIntBetween(2, 3)).Distinct().OrderBy(i => i));
	}

	[Fact]
	public void WaterDropsStartAfterTheOffsetThenDripOncePerDuration()
	{
		ParticleSystem particles = _level._drops.GetComponentInChildren<ParticleSystem>();
		// Seven frames here plus the constructor's one make 8 frames, exactly 0.5 s, the drop
		// offset.
		_level.Run(0.4375f);
		Assert.False(particles.isPlaying);
		_level.Run(2.5f);
		Assert.True(particles.isPlaying);
		Assert.Equal(1, Count(@"play gota[12] at \(1, 3, 0\)"));
		_level.Run(2);
		Assert.Equal(2, Count("play gota"));
	}

	[Fact]
	public void SimpleFootstepPlaysOneOfTheStepsAtTheObject()
	{
		_level._steps._simple = true;
		_level._steps.OnTriggerStep();
		Assert.Equal(1, Count(@"play paso\d+ at \(2, 1, 0\)"));
	}

	[Fact]
	public void FootstepsComeMostlyFromTheFirstEight()
	{
		for (int i = 0; i < 400; i++)
			_level._steps.OnTriggerStep();
		Assert.Equal(400, Count(@"play paso\d+ "));
		// The group matches paso8 to paso15, the second half of the 16 steps.
		Assert.InRange(Count(@"play paso([89]|1\d) "), 15, 70);
	}

	[Fact]
	public void AudioTickLogsOncePerLoop()
	{
		_level.Run(3);
		// Three seconds are 48 frames, three passes of a one-second clip.
		Assert.Equal(3, Count("TICK"));
	}
}
