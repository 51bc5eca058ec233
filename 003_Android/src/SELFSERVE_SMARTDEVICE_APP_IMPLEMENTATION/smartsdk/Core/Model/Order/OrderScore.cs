/*
 * Pairs an optional score with a title key.
 */
using System;

namespace Shared
{
    public class OrderScore 
    {
        public int? score { get; set; }
        public String orderScoreTitleKey { get; set; }
    }
}
