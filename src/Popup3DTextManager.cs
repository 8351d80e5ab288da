using UnityEngine;
using UnityEngine.UI;

public class Popup3DTextManager : SingletonMonoBehaviour<Popup3DTextManager>
{

    public GameObject _prefabPopUpText;


    public void DoPopUpText(Vector3 pos, string text, Color color)
    {
        var ta = GameObject.Instantiate(_prefabPopUpText);
        var refText = ta.GetComponent<Text>();
        refText.text = text;
        refText.color = color;

        ta.transform.SetParent(transform);
        ta.transform.position = pos;

        // LookAt points the text's forward axis at the camera, which shows UI text mirrored.
        ta.transform.LookAt(Camera.main.transform, Vector3.up);
        // LookAtは逆の方向になるの 二度手間になってしまうが、
        // 最初から逆方向になるのを想定したモデルを用意する
        ta.transform.Rotate(0, 180, 0);
    }

}
