/*
 * Given a bypass description, it returns a width that may be null and an image through out
 * parameters.
 */
namespace CalvoNor.Net
{
  interface IBypassContext
  {
    void HoleBypassInfos(
      BypassBeschreibung bypass, 
      out double? berechneteBypassBreite, 
      out System.Drawing.Image bild);
    
    string HoleStandardBypassDateiKürzel();
  }
}
