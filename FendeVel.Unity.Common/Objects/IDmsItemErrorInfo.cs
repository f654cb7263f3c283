/*
 * Pairs an item of any type with the exception raised for it.
 */
using System;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDmsItemErrorInfo<TItem>
    {
        TItem Item { get; set; }
        Exception Error { get; set; }
    }
}
