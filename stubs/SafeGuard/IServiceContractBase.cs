// Stand-in: replaces SafeGuard.WCF.IServiceContractBase from the maker's library.
using System.ServiceModel;

namespace SafeGuard.WCF
{
    /// <summary>
    /// The base of the service contracts; it adds no operations.
    /// </summary>
    [ServiceContract]
    public interface IServiceContractBase
    {
    }
}
