/*
 * Declares two ways to obtain an HttpMessageHandler: one with no arguments, and one built from a
 * proxy address and a port.
 */
using System.Net.Http;

namespace Shared
{
    public interface IHttpMassegeHandlerProvider
    {
        HttpMessageHandler GetHandler();

        HttpMessageHandler GetHandler(string proxyAddress, int proxyPort);
    }
}
