// Interfaces moved out of InternalTypes.cs while the parts they name (the RTF reader, the product
// information) are not yet in the build; they return there when those parts land.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal interface IProductInfo<out TProduct> where TProduct : ProductBase, new()
{
    TProduct Product { get; }
    string ProductName { get; }
    string ProductCode { get; }
    bool IsTrial { get; }
    bool IsRegistered { get; set; }
    bool IsValid { get; }
    DateTime BaseDate { get; }
}

internal interface IRtfItemList : C1.Word.Objects.IRtfContent, IEnumerable
{
    bool TryAdd(RtfReader reader);
}
