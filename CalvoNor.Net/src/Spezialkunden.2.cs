using System;
using System.IO;

namespace CalvoNor.Net
{
  /// <summary>
  /// Diese Klasse verwaltet, ob die WinPoly-Anwendung in einer der WinPoly-Spezialvarianten läuft.
  /// </summary>
  public static class Spezialkunden
  {
    /// <summary>
    /// Changes only through Clear or SetzeIstTalnoLia. Both raise NotifyKundeGeändert with a null
    /// sender.
    /// </summary>
    public static bool IstTalnoLia { get; private set; }

    public static event EventHandler NotifyKundeGeändert;

    /// <summary>
    /// Raises the event on every call, even if the flag was already false.
    /// </summary>
    public static void Clear()
    {
      IstTalnoLia = false;
      NotifyKundeGeändert?.Invoke(null, EventArgs.Empty);
    }

    /// <summary>
    /// Diese Methode liefert true, wenn der Dateiname mit der KundenId beginnt. Dieser Präfix wird für von der
    /// WinPoly-Spezialvariante erstellte Dateien verwendet (z.B. Wetterdaten= .wth, Datenpunkte= .r2d, Datenobjekte= .r3d).
    /// </summary>
    public static bool IstDateiVonKunde(string kundenId, string fileName)
    {
      // Only the file name is compared, so the folder part of the path is ignored.
      fileName = Path.GetFileName(fileName);
      if (string.IsNullOrEmpty(kundenId) || string.IsNullOrEmpty(fileName))
        return (false);

      if (fileName.StartsWith(kundenId, StringComparison.InvariantCultureIgnoreCase))
        return (true);
      return (false);
    }

    /// <summary>
    /// Raises the event only when the flag actually changes from false to true.
    /// </summary>
    public static void SetzeIstTalnoLia()
    {
      if (!IstTalnoLia)
      {
        IstTalnoLia = true;
        NotifyKundeGeändert?.Invoke(null, EventArgs.Empty);
      }
    }
  }
}
