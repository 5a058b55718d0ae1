using System.Resources;
using System.Xml.Linq;
using Xunit;

namespace DomRes.Tests
{
    /// <summary>
    /// WPF does not run here, so GetResource itself cannot: the built assembly is checked for each
    /// sketch under the key that "DomRes;component/Resources/&lt;name&gt;.xaml" reads.
    /// </summary>
    public class SketchResourceTests
    {
        [Theory]
        [InlineData("DomektRH")]
        public void CarriesTheSketchUnderTheNameGetResourceAsksFor(string sketch)
        {
            var resources = new ResourceManager("DomRes.g", typeof(DomRes.Resources).Assembly);
            using (var stream = resources.GetStream("resources/" + sketch.ToLowerInvariant() + ".xaml"))
            {
                Assert.NotNull(stream);
                string root = XDocument.Load(stream).Root.Name.LocalName;
                Assert.Contains(root, new[] { "Viewbox", "DrawingImage" });
            }
        }
    }
}
