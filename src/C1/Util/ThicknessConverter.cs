/*
 * Converts BoxSpacing values for designers and property editors. Text holding one, two or four
 * integers separated by the culture's list separator becomes a BoxSpacing, and a BoxSpacing
 * becomes text in the same shapes; an InstanceDescriptor form is offered for code serialization.
 * The four sides are also exposed as editable sub-properties in Left, Top, Right, Bottom order,
 * and edits rebuild the whole value through CreateInstance. A null culture means the invariant
 * culture throughout.
 */
namespace C1.Util
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;


    /// <summary>
    /// Converts <see cref="BoxSpacing"/> objects to and from other representations.
    /// </summary>
    public class ThicknessConverter : TypeConverter
    {
        #region object model

        /// <summary>
        /// Side names in the order of BoxSpacing's four-argument constructor. They are used for
        /// reflection, for sorting the sub-properties and as keys in CreateInstance.
        /// </summary>
        internal static string[] PROPERTIES = new string[] { "Left", "Top", "Right", "Bottom" };

        /// <summary>
        /// Reads public properties by name through reflection, in the order given; a single missing
        /// property makes the whole result null. Values come back boxed in their declared types.
        /// </summary>
        internal static object[] GetPropertyValues(object value, params string[] properties)
        {
            var t = value.GetType();
            var values = new object[properties.Length];
            for (int i = 0; i < properties.Length; i++)
            {
                var pi = t.GetProperty(properties[i]);
                if (pi == null)
                    return null;
                values[i] = pi.GetValue(value, null);
            }
            return values;
        }
        #endregion

        #region overrides

        /// <summary>
        /// Returns whether this converter can convert an object of the given type
        /// to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="Type"/> that represents the type you wish to convert from.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Adds only string; base covers the rest, and ConvertFrom hands non-string input to
            // base.
            return (sourceType == (typeof(string)) || base.CanConvertFrom(context, sourceType));
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using
        /// the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type you wish to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Adds InstanceDescriptor; the base TypeConverter already allows string output.
            return (destinationType == typeof(InstanceDescriptor)) || base.CanConvertTo(context, destinationType);
        }
        #endregion

        #region ConvertFrom

        /// <summary>
        /// Converts the given object to the type of this converter, using the
        /// specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <returns>An <see cref="Object"/> that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string, null or blank input goes to base.ConvertFrom, which throws
            // NotSupportedException for input it cannot convert.
            var text = value as string;
            if (text != null)
                text = text.Trim();
            if (text == null || text.Length == 0)
                return base.ConvertFrom(context, culture, value);

            if (culture == null)
                culture = CultureInfo.InvariantCulture;

            // Only the first character of the list separator splits the text. Example with the
            // invariant culture: "4, 2" splits into "4" and " 2", giving left and right 4 and top
            // and bottom 2.
            var parts = text.Split(new char[] { culture.TextInfo.ListSeparator[0] });
            var values = new int[parts.Length];
            var intConv = TypeDescriptor.GetConverter(typeof(int));

            // Each part is parsed by the standard Int32 converter, and any parse failure
            // propagates as its exception. The ints widen to the float sides.
            for (int i = 0; i < values.Length; i++)
                values[i] = (int)intConv.ConvertFromString(context, culture, parts[i]);
            switch (values.Length)
            {
                case 1:
                    return new BoxSpacing(values[0]);
                case 2:
                    return new BoxSpacing(values[0], values[1]);
                case 4:
                    return new BoxSpacing(values[0], values[1], values[2], values[3]);
                default:
                    // Three parts, or five or more, are rejected.
                    throw new ArgumentException("Cannot parse string value into Thickness.");
            }
        }
        #endregion

        #region ConvertTo

        /// <summary>
        /// Converts the given <see cref="BoxSpacing"/> to another type.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <param name="destinationType">The <see cref="Type"/> to convert the <paramref name="value"/> to.</param>
        /// <returns>An <see cref="Object"/> that represents the converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null destination is an argument error, raised before any conversion is tried.
            if (destinationType == null)
            {
                throw new ArgumentNullException("Missing destinationType.");
            }

            // Looks up the constructor on BoxSpacing that takes the four float sides.
            if (destinationType == typeof(InstanceDescriptor))
            {
                var types = new Type[] { typeof(float), typeof(float), typeof(float), typeof(float) };
                var ci = typeof(BoxSpacing).GetConstructor(types);
                if (ci != null)
                {
                    // Side values are read by reflection in PROPERTIES order. If any property is
                    // missing, no descriptor is built and conversion continues below.
                    var values = GetPropertyValues(value, PROPERTIES);
                    if (values != null)
                        return new InstanceDescriptor(ci, values);
                }
            }

            // The pattern match unboxes value; anything that is not a BoxSpacing goes straight to
            // base.ConvertTo.
            if (value is BoxSpacing thickness)
            {
                if (destinationType == typeof(string))
                {
                    var intConv = TypeDescriptor.GetConverter(typeof(int));
                    if (culture == null)
                        culture = CultureInfo.InvariantCulture;
                    // Uses the same one-, two- or four-value shapes as BoxSpacing.ToString, but
                    // with the requested culture's separator and each side formatted by the int
                    // converter.
                    var sep = culture.TextInfo.ListSeparator + " ";
                    string[] parts;
                    if (thickness.Left == thickness.Right && thickness.Left == thickness.Top && thickness.Left == thickness.Bottom)
                    {
                        parts = new string[1];
                        parts[0] = intConv.ConvertToString(context, culture, thickness.Left);
                    }
                    else if (thickness.Left == thickness.Right && thickness.Top == thickness.Bottom)
                    {
                        parts = new string[2];
                        parts[0] = intConv.ConvertToString(context, culture, thickness.Left);
                        parts[1] = intConv.ConvertToString(context, culture, thickness.Top);
                    }
                    else
                    {
                        parts = new string[4];
                        parts[0] = intConv.ConvertToString(context, culture, thickness.Left);
                        parts[1] = intConv.ConvertToString(context, culture, thickness.Top);
                        parts[2] = intConv.ConvertToString(context, culture, thickness.Right);
                        parts[3] = intConv.ConvertToString(context, culture, thickness.Bottom);
                    }
                    return string.Join(sep, parts);
                }

                // Second descriptor attempt: it reads the sides from the unboxed struct rather
                // than by reflection, with the same constructor lookup.
                if (destinationType == typeof(InstanceDescriptor))
                {
                    var types = new Type[] { typeof(float), typeof(float), typeof(float), typeof(float) };
                    var ci = typeof(BoxSpacing).GetConstructor(types);
                    if (ci != null)
                    {
                        object[] settings = new object[] { thickness.Left, thickness.Top, thickness.Right, thickness.Bottom };
                        return new InstanceDescriptor(ci, settings);
                    }
                }
            }
            // base.ConvertTo handles string for other values and throws NotSupportedException for
            // destinations it cannot produce.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion

        #region create

        /// <summary>
        /// Creates an object of this type given a set of property values
        /// for the object.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // A null dictionary yields null instead of a value.
            if (propertyValues == null)
            {
                return null;
            }

            object[] values = new object[PROPERTIES.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // Values are looked up by side name; a missing key or any value not boxed as float
                // makes the result null.
                values[i] = propertyValues[PROPERTIES[i]];
                if (values[i] == null || !(values[i] is float))
                    return null;
            }
            // The argument order matches PROPERTIES: left, top, right, bottom.
            return new BoxSpacing((float)values[0], (float)values[1], (float)values[2], (float)values[3]);
        }

        /// <summary>Returns whether changing a value on this object requires a call to
        /// <see cref="CreateInstance"/> to create a new value, using the specified
        /// context.</summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides
        /// a format context.</param>
        /// <returns>true if <see cref="CreateInstance"/> should be called when a change is
        /// made to one or more properties of this object.</returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            // BoxSpacing is a value type, so editors apply a changed side by building a new value
            // through CreateInstance.
            return true;
        }

        /// <summary>
        /// Returns a collection of properties for the type of array specified by the value
        /// parameter, using the specified context and attributes.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="value">An <see cref="object"/> that specifies the type of array for which to get properties.</param>
        /// <param name="attributes">An <see cref="Attribute"/> that is used as a filter.</param>
        /// <returns>A <see cref="PropertyDescriptorCollection"/> with the properties that are exposed for this data type,
        /// or null if there are no properties.</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // BoxSpacing's properties, filtered by the given attributes, are sorted in PROPERTIES
            // order rather than alphabetically; the value argument is not consulted.
            return TypeDescriptor.GetProperties(typeof(BoxSpacing), attributes).Sort(PROPERTIES);
        }

        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <returns>true in all cases.</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Tells editors to show the sub-properties returned by GetProperties.
            return true;
        }
        #endregion
    }
}
