/*
 * Cycles this renderer's material colour through half-brightness red, green and yellow, 0.3
 * seconds each, looping forever from start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorDoor : MonoBehaviour {

    Material mat;

    // Use this for initialization
    void Start () {
        mat = GetComponent<Renderer>().material;
        Sequence sq = DOTween.Sequence();
        sq.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        sq.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        sq.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        sq.SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }
}
