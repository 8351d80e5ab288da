using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using GameToolkit.Localization;
using Ideafixxxer.CsvParser;

public class MyToolbarLocalization : MonoBehaviour
{
    public TextAsset localizationFile;

    MyLocalizatioData _localizeData = new MyLocalizatioData();

    // Use this for initialization
    void Awake()
    {
        // 重要 : 先に翻訳用のテキストをセットする
        _localizeData.Setup(localizationFile, () =>
        {
            // maincanvasをもらってきて、collectionowhtextコンポネントを取得して、テーブルIDとマージする。

            int i = 1;


            foreach (var rootTran in MyUtil.FindFromAllChildList(MyUtil.FindRoot("Canvas").transform, "toolText"))
            {
                var txt = rootTran.GetComponent<Text>();
                txt.text = _localizeData.GetText(i++);
            }
        });

    }

}
