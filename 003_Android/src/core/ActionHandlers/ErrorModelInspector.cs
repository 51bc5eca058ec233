/*
 * Keeps the last error passed to setError: its source and its code, with each call replacing both
 * values.
 */
namespace Shared
{
    public class ErrorModelInspector : IErrorModelInspector
    {
        public string source { get; private set; }

        public int errorCode { get; private set; }

        public void setError(string source, int errorCode)
        {
            this.source = source;
            this.errorCode = errorCode;
        }
    }
}
