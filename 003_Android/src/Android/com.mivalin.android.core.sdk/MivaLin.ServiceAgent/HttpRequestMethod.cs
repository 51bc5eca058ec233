/*
 * Names the two HTTP verbs a request can use: Get (0) and Post (1).
 */
namespace MivaLin.ServiceAgent
{
    public enum HttpRequestMethod
    {
        Get, 
        Post
    }
}
