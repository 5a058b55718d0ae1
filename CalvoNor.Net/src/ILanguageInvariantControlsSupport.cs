/*
 * Returns a List of strings naming the excluded controls.
 */
using System.Collections.Generic;

namespace CalvoNor.Net
{
  interface ILanguageInvariantControlsSupport
  {
    List<string> GetExcludedControls();
  }
}
