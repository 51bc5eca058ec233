/*
 * Lifecycle model contract holding linked barcodes as string keys, each mapped to an array of
 * strings.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface ILinkedItemBarcodesModelInspector : IBaseLifecycleModelInspector
    {
        Dictionary<string, string[]> linkedBarcodes { get; set; }
    }
}
