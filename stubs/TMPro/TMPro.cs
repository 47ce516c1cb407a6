// Stand-in for the TextMeshPro package (TMP_Text, TextMeshProUGUI): a UI graphic holding its text and font material.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        public string text = "";
        public Material fontMaterial;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
