/*
 * Reset takes project data, product and unit manager; ProjectDataChanged signals data changes.
 */
namespace CalvoNor.Net
{
  interface IProjectPanel
  {
    event System.EventHandler ProjectDataChanged;

    void Reset(ProjektDaten projektDaten, IProdukt produkt, LocalUnitSystemManager unitSystemManager);
  }
}
