/// <summary>
/// The base of the product descriptions that <see cref="IProductInfo{TProduct}"/> hands out. The library itself
/// describes no product: nothing derives from it.
/// </summary>
internal abstract class ProductBase
{
}
