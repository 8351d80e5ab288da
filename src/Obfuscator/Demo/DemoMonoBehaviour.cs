using UnityEngine;
using System.Collections;

namespace Obfuscator.Demo
{
    // 難読化Demo用のMonoBehaviourクラス
    public class DemoMonoBehaviour : MonoBehaviour
    {
        // Coroutine名の難読化確認用コード
        string CoroutineName_withoutParameter = "MyCoroutine";

        void Awake()
        {
            // パラメータなし
            StartCoroutine("MyCoroutine");

            // パラメータ付き
            float param = 12345;
            // Starting a coroutine by string needs the method name to survive renaming to be
            // found.
            StartCoroutine("MyCoroutine", param);

            // 直接指定
            // パラメータなし
            StartCoroutine(MyCoroutine());

            // パラメータあり
            StartCoroutine(MyCoroutine(12345));
        }

        // StartCoroutine("XXX")で呼ばれる場合は難読化されないはず
        IEnumerator MyCoroutine()
        {
            yield return null;
        }

        IEnumerator MyCoroutine(float _Parameter)
        {
            float t = _Parameter;
            // With 12345 and 0.1 taken off each frame, this runs for roughly 123,450 frames.
            while (t >= 0)
            {
                yield return null;
                t -= 0.1f;
            }
        }
    }
}
