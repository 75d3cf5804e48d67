/*
 * Holds a blend mode plus fill and stroke values kept as percentages from 0 to 100, compares
 * states by those three values, and writes them as a PDF ExtGState dictionary object. WriteObject
 * stores the object number the collection later uses to reference the state, so it must run before
 * those references are built.
 */
using System;

namespace C1.Pdf
{
    internal class GraphicsState
    {
        /// <summary>
        /// Assigned by WriteObject from BeginObj; zero until then.
        /// </summary>
        internal int ObjectNumber;
        /// <summary>
        /// Only enabled states appear in resource references; it plays no part in Equals or
        /// GetHashCode.
        /// </summary>
        internal bool Enabled;
        private BlendMode blend;
        private float strokeOpacity;
        private float fillOpacity;

        internal GraphicsState()
        {
            this.blend = BlendMode.Normal;
            this.strokeOpacity = 0f;
            this.fillOpacity = 0f;
            this.Enabled = true;
        }

        internal BlendMode Blend
        {
            set
            {
                this.blend = value;
            }
            get
            {
                return this.blend;
            }
        }

        internal float StrokeOpacity
        {
            get
            {
                return this.strokeOpacity;
            }
            set
            {
                // Clamped to 0..100, so 150 is stored as 100 and -5 as 0; a stored 0 is written
                // out as a PDF value of 1.00.
                this.strokeOpacity = Math.Max(0f, Math.Min(100f, value));
            }
        }

        internal float FillOpacity
        {
            get
            {
                return this.fillOpacity;
            }
            set
            {
                this.fillOpacity = Math.Max(0f, Math.Min(100f, value));
            }
        }

        /// <summary>
        /// True only for Normal blending with both stored values at zero, which is the state the
        /// constructor sets.
        /// </summary>
        internal bool IsDefault
        {
            get
            {
                if (this.blend != BlendMode.Normal)
                {
                    return false;
                }
                if (this.strokeOpacity != 0f)
                {
                    return false;
                }
                if (this.fillOpacity != 0f)
                {
                    return false;
                }
                return true;
            }
        }

        public override int GetHashCode()
        {
            // Sums the blend code and each value scaled by 100, so states equal under Equals hash
            // alike; stroke 25 and fill 50 add 2500 and 5000.
            return (int)this.Blend + (int)(100f * this.StrokeOpacity) + (int)(100f * this.FillOpacity);
        }

        public override bool Equals(object obj)
        {
            if (obj is GraphicsState)
            {
                GraphicsState other = (GraphicsState)obj;
                // ObjectNumber and Enabled are ignored, so two written states with the same
                // settings compare equal.
                if (other.Blend == this.Blend && other.StrokeOpacity == this.StrokeOpacity && other.FillOpacity == this.FillOpacity)
                {
                    return true;
                }
            }
            return false;
        }

        internal string GetBlendModeName(BlendMode blendMode)
        {
            switch (blendMode)
            {
                case BlendMode.ColorBurn:
                    return "ColorBurn";
                case BlendMode.ColorDodge:
                    return "ColorDodge";
                case BlendMode.Darken:
                    return "Darken";
                case BlendMode.Difference:
                    return "Difference";
                case BlendMode.Exclusion:
                    return "Exclusion";
                case BlendMode.HardLight:
                    return "HardLight";
                case BlendMode.Lighten:
                    return "Lighten";
                case BlendMode.Multiply:
                    return "Multiply";
                case BlendMode.Overlay:
                    return "Overlay";
                case BlendMode.Screen:
                    return "Screen";
                case BlendMode.SoftLight:
                    return "SoftLight";
                case BlendMode.Normal:
                // Values not listed above also map to Normal.
                default:
                    return "Normal";
            }
        }

        internal void WriteObject(C1PdfDocumentBase document)
        {
            this.ObjectNumber = document.BeginObj("Graphics state");
            document.BeginDict();
            document.AddDictEntry("Type", "/ExtGState");
            document.AddDictEntry("BM", string.Format("/{0}", this.GetBlendModeName(this.Blend)));
            // Written for a default state, a nonzero fill value or a nonzero ConformanceLevel; at
            // level zero a state differing only in blend or stroke omits it.
            if (this.IsDefault || this.FillOpacity != 0f || document.ConformanceLevel != 0)
            {
                // Inverts the stored value into the PDF 0..1 range: fill 25 gives (100 - 25) / 100
                // = 0.75, formatted as "0.75" with two decimals and a period.
                document.AddDictEntry("ca", ((100f - this.FillOpacity) / 100f).ToString("F", System.Globalization.CultureInfo.InvariantCulture));
            }
            if (this.IsDefault || this.StrokeOpacity != 0f || document.ConformanceLevel != 0)
            {
                document.AddDictEntry("CA", ((100f - this.StrokeOpacity) / 100f).ToString("F", System.Globalization.CultureInfo.InvariantCulture));
            }
            document.EndDict();
            document.EndObj();
        }
    }
}
