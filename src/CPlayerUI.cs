/*
 * Drives the player's item row and the end-of-game sequence. Each collected item gets a copy of a
 * hidden template image, laid out in a row to the template's right, and removing an item destroys
 * its copy and closes the gap. TriggerEndingScene runs a timed coroutine that raises _cuadro and
 * then _dibujo from below and fades in _fondo, the title and _devs. It then waits for the accept
 * input, covers the screen and loads scene 0. Other code reaches the instance through the static
 * Inst.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;



public class CPlayerUI : MonoBehaviour
{
    public static CPlayerUI Inst;

    /// <summary>
    /// Template for item icons. It is hidden at Awake, and its parent and position anchor every
    /// copy.
    /// </summary>
    public GameObject _imgAsset;

    /// <summary>
    /// Horizontal gap between icons; with 30, the third icon sits 60 units right of the template.
    /// </summary>
    public float _separation = 30;

    List<CItemPreview> _previews;



	[Header("Epilogue Sequence")]
	public Image _cuadro;
	public Image _fondo;
	public Image _dibujo;
	public Image _titulo;
	public CanvasGroup _devs;
	public float _cuadroVerticalOffset = 600;
	public float _cuadroHorizontalOffset = 400;
	public AnimationCurve _cuadroAnimCurve;
	public AnimationCurve _cuadroSideMoveCurve;

	public float _epilogueDelay = 1.5f;
	public float _cuadroAnimTime = 1;
	public float _cuadroWaitTime = 1;
	public float _fondoFadeTime = 1;
	public float _fondoWaitTime = 1;
	public float _dibujoFadeTime = 1;
	public float _dibujoWaitTime = 1;
	public float _cuadroFadeTime = 1;
	public float _cuadroPostFadeTime = 1;
	public float _titleFadeTime = 1;
	public float _postTitleWaitTime = 1;
	public float _devsFadeTime = 1;
	public float _postDevsFadeTime = 1;

	private void Awake()
	{
		Inst = this;
		_previews = new List<CItemPreview>();
		_imgAsset.SetActive(false);
		// Moves _cuadro and _dibujo down by the vertical offset so that the ending can raise them
		// back to where they were placed.
		_cuadro.rectTransform.anchoredPosition3D -= Vector3.up * _cuadroVerticalOffset;
		_dibujo.rectTransform.anchoredPosition3D -= Vector3.up * _cuadroVerticalOffset;
	}

	// Update is called once per frame
	void Update()
    {

    }

   
    public void AddItem(ItemType type)
    {
        GameObject asset = GameObject.Instantiate(_imgAsset);
        CItemPreview preview = asset.GetComponent<CItemPreview>();
        CKeyItem item = CItemManager.Inst.GetItem(type);
        // Copies share the template's parent so they sit in the same layout. Scale is reset to one
        // after reparenting.
        preview.transform.SetParent(_imgAsset.transform.parent);
        preview.transform.localScale = Vector3.one;
        // The type comes from the prefab's CKeyItem rather than from the argument.
        preview.Setup(item._itemType, item.GetSprite());
        asset.SetActive(true);
        _previews.Add(preview);

        UpdateSeparation();
    }

    public void RemoveItem(ItemType type)
    {
        // Only the first preview of that type is removed; if none matches, nothing changes.
        for(int i =0; i < _previews.Count; i++)
        {
            if (_previews[i]._type == type)
            {
                GameObject.Destroy(_previews[i].gameObject);
                _previews.RemoveAt(i);
                UpdateSeparation();
                return;
            }
        }
    }

    void UpdateSeparation()
    {
        for (int i = 0; i < _previews.Count; i++)
        {
            // Each icon sits at the template position plus i times _separation, so re-running this
            // after a removal shifts later icons left to close the gap.
            _previews[i].rectTransform().anchoredPosition3D = _imgAsset.rectTransform().anchoredPosition3D + Vector3.right * _separation * i;
        }
    }

	public void TriggerEndingScene()
    {
		StartCoroutine(EndingRoutine());
    }

	IEnumerator EndingRoutine()
    {
		AudioManager.Inst.StopMusic();
		float elapsed = 0;
		yield return new WaitForSeconds(_epilogueDelay);
		AudioManager.Inst.PlaySFX("agarrecuadro",false,CLevelManager.Inst._player.transform);
		Vector3 cuadroStartPos = _cuadro.rectTransform.anchoredPosition3D;
		// The end position is the spot that Awake moved the image down from.
		Vector3 cuadroEndPos = _cuadro.rectTransform.anchoredPosition3D+ Vector3.up * _cuadroVerticalOffset;
		// The rotation set on the image is the target. The image turns from identity toward it as
		// it rises.
		Quaternion cuadroEndRot = _cuadro.rectTransform.rotation;
		while (elapsed < _cuadroAnimTime)
		{
			elapsed += Time.deltaTime;
			float t = elapsed / _cuadroAnimTime;
			_cuadro.rectTransform.anchoredPosition3D = Vector3.Lerp(cuadroStartPos, cuadroEndPos, _cuadroAnimCurve.Evaluate(t));
			_cuadro.rectTransform.rotation = Quaternion.Slerp(Quaternion.identity, cuadroEndRot, _cuadroAnimCurve.Evaluate(t));
			yield return null;
		}
		yield return new WaitForSeconds(_cuadroWaitTime);
		elapsed = 0;
		while (elapsed < _fondoFadeTime)
		{
			elapsed += Time.deltaTime;
			float t = elapsed / _fondoFadeTime;
			_fondo.color = _fondo.color.WithAlpha(t);
			yield return null;
		}

		yield return new WaitForSeconds(_fondoWaitTime);
		AudioManager.Inst.PlaySFX("agarredibujo",false,CLevelManager.Inst._player.transform);
		Vector3 dibujoStartPos = _dibujo.rectTransform.anchoredPosition3D;
		Vector3 dibujoEndPos = _dibujo.rectTransform.anchoredPosition3D + Vector3.up * _cuadroVerticalOffset;
		Quaternion dibujoEndRot = _dibujo.rectTransform.rotation;
		// The second phase starts where the first ended and slides _cuadro right by
		// _cuadroHorizontalOffset while _dibujo rises and turns the same way _cuadro did.
		cuadroStartPos = cuadroEndPos;
		cuadroEndPos = cuadroStartPos + Vector3.right * _cuadroHorizontalOffset;
		elapsed = 0;
		while (elapsed < _dibujoFadeTime)
		{
			elapsed += Time.deltaTime;
			float t = elapsed / _dibujoFadeTime;
			_cuadro.rectTransform.anchoredPosition3D = Vector3.Lerp(cuadroStartPos, cuadroEndPos, _cuadroSideMoveCurve.Evaluate(t));
			_dibujo.rectTransform.anchoredPosition3D = Vector3.Lerp(dibujoStartPos, dibujoEndPos, _cuadroAnimCurve.Evaluate(t));
			_dibujo.rectTransform.rotation = Quaternion.Slerp(Quaternion.identity, dibujoEndRot, _cuadroAnimCurve.Evaluate(t));
			yield return null;
		}
		yield return new WaitForSeconds(_dibujoWaitTime);
		elapsed = 0;
		while (elapsed < _cuadroFadeTime)
		{
			elapsed += Time.deltaTime;
			float t = elapsed / _cuadroFadeTime;
			// Passing 1 - t fades _cuadro out as t grows.
			_cuadro.color = _cuadro.color.WithAlpha(1-t);
			yield return null;
		}

		yield return new WaitForSeconds(_cuadroPostFadeTime);
		elapsed = 0;
		while (elapsed < _titleFadeTime)
		{
			elapsed += Time.deltaTime;
			float t = elapsed / _titleFadeTime;
			_titulo.color = _titulo.color.WithAlpha(t);
			yield return null;
		}

		yield return new WaitForSeconds(_postTitleWaitTime);
		elapsed = 0;
		while (elapsed < _devsFadeTime)
		{
			elapsed += Time.deltaTime;
			float t = elapsed / _devsFadeTime;
			_devs.alpha = t;
			yield return null;
		}

		yield return new WaitForSeconds(_postDevsFadeTime);
		// Polls the accept input each frame, so the sequence holds on the credits until the button
		// is pressed.
		while (!CInput.Inst.PlayerActionSet.Accept.WasPressed)
			yield return null;

		CTransitionManager.Inst.PlayLoadTransition(true,string.Empty,false);

		// The scene load starts only once the transition reports the screen covered, so the swap
		// stays hidden.
		while (!CTransitionManager.Inst.IsScreenCovered())
			yield return null;


		SceneManager.LoadSceneAsync(0);
	}
}
