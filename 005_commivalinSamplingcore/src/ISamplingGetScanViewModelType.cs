/*
 * Contract whose parameterless getType method returns a System.Type.
 */
using System;

namespace Shared
{
    public interface ISamplingGetScanViewModelType
    {
        Type getType();
    }
}
