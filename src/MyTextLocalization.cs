using UnityEngine;
using UnityEngine.UI;

using Ideafixxxer.CsvParser;
using GameToolkit.Localization;

// 入力欄からなんか出来ないかなー（出来ないよね）
public class MyTextLocalization : SingletonMonoBehaviour<MyTextLocalization>
{
    public TextAsset localizationFile;

    MyLocalizatioData _localizeData = new MyLocalizatioData();

    protected override void Awake()
    {
        base.Awake();
        // 重要 : 先に翻訳用のテキストをセットする
        _localizeData.Setup(localizationFile);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public string GetText(string engText)
    {

        // Column 0 holds the English text, so it is used as is.
        if (_localizeData._langIndex == 0)
        {
            return engText; // 英語はそのまま表示
        }

        // Row 0 is the language header and may match by chance; the search is linear and stops at
        // the first row with the same English text.
        for (var i = 0; i < _localizeData._csvTable.GetLength(0); i++)
        {
            var txt = _localizeData._csvTable[i][0];

            if (txt == engText)
            {
                return _localizeData.GetText(i);
            }
        }

        // Unknown text falls back to English.
        return engText;
    }
}


class MyLocalizatioData
{
    public string[][] _csvTable;
    public int _langIndex;

    public void Setup(TextAsset localizationFile, System.Action onChangeLang = null)
    {
        // このイベント呼ばないといけないみたい
        GameToolkit.Localization.Localization.Instance.LocaleChanged += (sender, e) =>
        {
            string lang = Localization.Instance.CurrentLanguage.ToString();
            CsvParser csvParser = new CsvParser();
            // The whole CSV is parsed again each time the locale changes.
            _csvTable = csvParser.Parse(localizationFile.text);

            _langIndex = 0;
            for (var i = 0; i < _csvTable[0].Length; i++)
            {
                // The header row names each language column; a language not found falls back to
                // column 0, English.
                if (_csvTable[0][i] == lang)
                {
                    _langIndex = i; // コメント行がこの仕様
                    break;
                }
            }


            // デリゲートコールの欲求が合ったので
            if (onChangeLang != null) onChangeLang();
        };
    }


    // 単純に文字列を取得する
    public string GetText(int index)
    {
        return _csvTable[index][_langIndex];// ダブルDQ内のエスケープ文字は実際の表示では意味ないっぽい・・・
    }
}
