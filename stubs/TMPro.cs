// Stand-in de TextMesh Pro (TMPro): solo el texto que pone src/; escribe una línea cada vez que cambia.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        string texto;
        public string text
        {
            get => texto;
            set
            {
                texto = value;
                System.Console.WriteLine($"Text {gameObject.name}: {value}");
            }
        }
    }
}
