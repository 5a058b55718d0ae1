/*
 * UI enums and interfaces: installation step outcomes and a print client built on Windows Forms
 * and System.Drawing.Printing. They also cover text alignment and style, a two-way unit converter
 * and access to a UnitSystemManager.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics.CodeAnalysis;

namespace CalvoNor.Net
{
  enum InstallationStepResult
  {
    Restarted,
    Canceled,
    Finished,
  }

  interface IPrintFormClient
  {
    void DirektDrucken(Form previewForm);
    PrintDocument PrintDocument { get; }
  }

  enum TextAusrichtung
  {
    Links,
    Rechts,
    Zentriert
  }

  enum TextTyp
  {
    Standard,
    Farbig,
    FarbigeÜberschrift,
    Überschrift,
    ÜberschriftWeiss,
    StandardWeiss,
    StandardRot
  }

  interface IUnitConverter
  {
    /// <summary>
    /// Callers that omit the second argument pass null.
    /// </summary>
    double ConvertFromDefault(double value, object convertionParameters = null);
    double ConvertToDefault(double value);
  }

  interface IUnitSystemMangerSupport
  {
    UnitSystemManager UnitSystemManager { get; }
  }
}
