/*
 * A response contract that carries one device on top of the base response fields.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class DeviceResponse : BaseResponse
    {
        public DeviceContract device;
    }
}
