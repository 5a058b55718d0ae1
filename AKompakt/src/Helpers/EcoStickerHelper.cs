/*
 * Builds a printable energy label as a paragraph by loading a vector template from the application
 * resources and filling its named text elements. The arrow and letter for the efficiency class are
 * chosen from the second entry of the report's Sec values. The unit code is split over two model
 * lines, and a size flag picks one of two fixed label sizes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using AKompakt.Structures;

namespace AKompakt.Helpers
{
    public class EcoStickerHelper
    {
        private const string M3_H = " m³/h";
        private const string FONT_NAME = "Arial";

        /// <summary>
        /// Needs ReportData to be a DomektSpecificData, since the casing level, flow rate and Sec
        /// are read through that type.
        /// </summary>
        public Paragraph GenerateEcoSticker(EuroData ReportData, bool isOtk, bool isSmall)
        {
            var container = new InlineUIContainer();
            const string stickerUri = @"AKompakt;component/Resources/Images/eurologo.xaml";
            var rs = Application.GetResourceStream(new Uri(stickerUri, UriKind.Relative));
            var reader = new XmlTextReader(rs.Stream);
            var viewBox = (Viewbox)XamlReader.Load(reader);
            // The small size is about half the large one and keeps the height at roughly twice the
            // width.
            viewBox.Height = isSmall ? 290 : 567;
            viewBox.Width = isSmall ? 145 : 284;
            // In the text filled below, the casing level uses the default round-half-to-even while
            // the flow rounds half away from zero, so 2.5 becomes 2 and 3 respectively.
            container.Child = viewBox;

            ((TextBlock)viewBox.FindName("CasingDb")).Inlines.Add(Math.Round((ReportData as DomektSpecificData).CasingLwa,0).ToString());
            ((TextBlock)viewBox.FindName("FlowRate")).Inlines.Add(Math.Round((ReportData as DomektSpecificData).MaxFlowRate, 0,MidpointRounding.AwayFromZero).ToString() + M3_H);

            // Each threshold is an exclusive upper bound. A level of -30 is not below -34 but is
            // below -26, so it gets B; exactly -42 gets A, and 0 or above gets G.
            double level = (ReportData as DomektSpecificData).Sec[1];

            string color;
            string tbEl;
            string s;
            if (level < -42)
            {
                color = "AplusArrow";
                tbEl = "AplusText";
                s = "A+";
            }
            else if (level < -34)
            {
                color = "AArrow";
                tbEl = "AText";
                s = "A";
            }
            else if (level < -26)
            {
                color = "BArrow";
                tbEl = "BText";
                s = "B";
            }
            else if (level < -23)
            {
                color = "CArrow";
                tbEl = "CText";
                s = "C";
            }
            else if (level < -20)
            {
                color = "DArrow";
                tbEl = "DText";
                s = "D";
            }
            else if (level < -10)
            {
                color = "EArrow";
                tbEl = "EText";
                s = "E";
            }
            else if (level < 0)
            {
                color = "FArrow";
                tbEl = "FText";
                s = "F";
            }
            else
            {
                color = "GArrow";
                tbEl = "GText";
                s = "G";
            }

            ((Path)viewBox.FindName(color)).Visibility = Visibility.Visible;
            ((TextBlock)viewBox.FindName(tbEl)).Inlines.Add(s);
            // When isOtk is set, the BiArrow path of the template is hidden.
            if (isOtk)
                ((Path)viewBox.FindName("BiArrow")).Visibility = Visibility.Hidden;

            ((TextBlock)viewBox.FindName("Trademark")).Inlines.Add("Obrobex");
            // Finds the seventh hyphen of the code and splits just after it. For 1-2-3-4-5-6-7-8
            // the hyphen at index 13 gives an index of 14, so Model1 shows 1-2-3-4-5-6-7- and
            // Model2 shows 8.
            var index = ReportData.AhuCode.Select((c, i) => new {c, i}).Where(x => x.c == '-').Skip(6).FirstOrDefault().i;
            index += 1;
            var model1 = (TextBlock)viewBox.FindName("Model1");
            model1.FontFamily = new FontFamily(FONT_NAME);
            model1.FontSize = 5;
            model1.FontWeight = FontWeights.ExtraLight;
            model1.Inlines.Add(ReportData.AhuCode.Substring(0, index));
            var model2 = (TextBlock)viewBox.FindName("Model2");
            model2.Inlines.Add(ReportData.AhuCode.Substring(index));
            model2.FontFamily = new FontFamily(FONT_NAME);
            model2.FontSize = 5;
            model2.FontWeight = FontWeights.ExtraLight;
            ((TextBlock)viewBox.FindName("Year")).Inlines.Add("2016");

            // The label sits in an inline container so it can be placed inside a flow-document
            // paragraph.
            return new Paragraph(container);
        }
    }
}
