/*
 * Shows the active scene's number as two digit images and plays a chain animation, hiding the
 * chains when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class PrisonEffect : MonoBehaviour
{
	[SerializeField] private Animation chains;
	[SerializeField] private List<Image> stageid;
	[SerializeField] private List<Sprite> numbers;

	private bool ischainfinish;

	public void Init(){
		// The id is padded to two digits. Scene 7 gives "07", so stageid[0] shows numbers[7] and
		// stageid[1] shows numbers[0].
		string id = SceneMerge.GetActiveSceneID ().ToString ("d2");
		int score1p = 0;
		int score10p = 0;

		int.TryParse ("" + id [1], out score1p);
		int.TryParse ("" + id [0], out score10p);

		stageid [0].sprite = numbers [score1p];
		stageid [1].sprite = numbers [score10p];
	}

	public Coroutine AnimaEffect ()
	{
		chains.gameObject.SetActive (true);
		return StartCoroutine (IAnimaEffect ());
	}

	public void ChainAnimaFinish(){
		ischainfinish = true;
	}

	IEnumerator IAnimaEffect ()
	{
		yield return CameraFade.ILoadingTextFadeOut(0.1f);
		chains.Play ();
		yield return new WaitWhile(() => chains.isPlaying);
		chains.gameObject.SetActive (false);
		yield return null;
	}
}
