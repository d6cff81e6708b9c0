/*
 * On Start, loops the attached Light's color through red, green and blue at half a second each,
 * forever. Yoyo loops play the sequence forward and then backward.
 */
using UnityEngine;
using DG.Tweening;
public class LightChange : MonoBehaviour {
    private Light slight;
    private void Start () {
        slight = GetComponent<Light> ();

        Sequence colorSequence = DOTween.Sequence ();
        colorSequence.Append (slight.DOColor (Color.red, 0.5f));
        colorSequence.Append (slight.DOColor (Color.green, 0.5f));
        colorSequence.Append (slight.DOColor (Color.blue, 0.5f));
        colorSequence.SetLoops (-1,LoopType.Yoyo);
    }

    private void Update () {

    }
}
