using UnityEngine;
using UnityEngine.UI;

public class Popup3DTextManager : SingletonMonoBehaviour<Popup3DTextManager>
{

    public GameObject _prefabPopUpText;


    public void DoPopUpText(Vector3 pos, string text, Color color)
    {
        var popUpText = GameObject.Instantiate(_prefabPopUpText);
        var refText = popUpText.GetComponent<Text>();
        refText.text = text;
        refText.color = color;

        popUpText.transform.SetParent(transform);
        popUpText.transform.position = pos;

        // LookAt points the text's forward axis at the camera, which shows UI text mirrored.
        popUpText.transform.LookAt(Camera.main.transform, Vector3.up);
        // LookAtは逆の方向になるの 二度手間になってしまうが、
        // 最初から逆方向になるのを想定したモデルを用意する
        popUpText.transform.Rotate(0, 180, 0);
    }

}
