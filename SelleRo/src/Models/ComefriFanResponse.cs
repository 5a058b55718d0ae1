using System.Collections.Generic;

namespace SelleRo.Models
{
    /// <summary>
    /// Result of a Comefri selection: the candidate fans of the requested series as the calculation
    /// library gives them, each with its configuration (price lines) at the same index.
    /// </summary>
    public class ComefriFanResponse
    {
        public List<ComefriDllResponse.struOutputMain> Fans { get; private set; }
        public List<ComefriDllResponse.struConf> Configurations { get; private set; }

        public ComefriFanResponse(List<ComefriDllResponse.struOutputMain> fans, List<ComefriDllResponse.struConf> configurations)
        {
            Fans = fans;
            Configurations = configurations;
        }
    }
}
