// Interfaces moved out of InternalTypes.cs while the parts they name (the markup layout engine, the
// product information) are not yet in the build; they return there when those parts land.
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

internal interface IItemHolder : IDrawable
{
    List<Entry> Items { get; }
}

internal interface IStyled : IDrawable
{
    Style Style { get; }
}

internal interface IHasBorder : IDrawable
{
    Border Border { get; }
}

internal interface IHasShading : IDrawable
{
    IBlockContent Shading { get; }
}

internal interface IEntryStore : IEntryHost, IDrawable
{
    List<Entry> Entries { get; }
    bool IsDirty { get; set; }
    void Add(Entry entry);
    void Set(string name, TextStyle2 style);
}

internal interface IEntryOwner : IEntryHost, IDrawable
{
    IEntryStore Store { get; }
}
