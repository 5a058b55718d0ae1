using System.Drawing;

namespace CalvoNor.Net
{
    /// <summary>
    /// Picture of an exchanger; IstRealistisch is false where the picture only stands for the
    /// configuration (the controls then show a hint).
    /// </summary>
    internal class TauscherBild
    {
        public TauscherBild(Image bild, bool istRealistisch)
        {
            Bild = bild;
            IstRealistisch = istRealistisch;
        }

        public Image Bild { get; private set; }

        public bool IstRealistisch { get; private set; }
    }
}
