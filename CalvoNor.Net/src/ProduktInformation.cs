/*
 * A public hook for an extension, named by ExtensionName, that can replace service and panel types
 * and supplies texts per language and resources as streams.
 */
namespace CalvoNor.Net
{
  public interface ICustomServiceProvider
  {
    string GetCustomServiceType(string defaultServiceType);

    string GetCustomPanelType(CustomPanelType panelType, string produktId);

    string GetText(string languageId, string textId);

    System.IO.Stream GetResource(string resourceId);

    string ExtensionName { get; }
  }

  public enum CustomPanelType
  {
    ProjectPanel
  }
}
