using System.Web;
using Newtonsoft.Json;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public partial class AhrefsClient
    {
    }
}
