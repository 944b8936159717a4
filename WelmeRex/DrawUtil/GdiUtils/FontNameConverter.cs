using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Drawing.Text;


namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// Provides a drop-down list of installed fonts.
    /// </summary>
    public class FontNameConverter : StringConverter
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="FontNameConverter"/> supports a standard set of values that can be
        /// picked from a list, using the specified context.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that represents the context information about a component and
        /// supplies additional context information.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if <see cref="GetStandardValues"/> should be called to find a common set of values that
        /// the object supports; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Gets a collection of standard values for the data type this converter is designed for when provided with a format
        /// context.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that represents the context information about a component and
        /// supplies additional context information.
        /// </param>
        /// <returns>
        /// A <see cref="TypeConverter.StandardValuesCollection"/> that holds a standard set of valid values, or
        /// <see langword="null"/> if the data type does not support a standard set of values.
        /// </returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The installed font list is read fresh every time the drop-down opens, so newly
            // installed fonts appear without a restart.
            InstalledFontCollection fc = new InstalledFontCollection();

            // Collect the names of all installed fonts.
            List<string> stringList = new List<string>(fc.Families.Length);
            foreach (FontFamily fam in fc.Families)
                stringList.Add(fam.Name);

            // Build a collection out of the list of names.
            return new StandardValuesCollection(stringList);
        }

        /// <summary>
        /// Gets a value indicating whether the list of standard values returned from <see cref="GetStandardValues"/> is an exclusive
        /// list.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that represents the context information about a component and
        /// supplies additional context information.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the <see cref="System.Collections.ICollection"/> returned from
        /// <see cref="TypeConverter.GetStandardValues()"/> is an exhaustive list of possible values; <see langword="false"/> if other
        /// values are possible.
        /// </returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the property panel only offers installed fonts and rejects typed names
            // not in the list.
            return true;
        }
    }// end class FontNameConverter : StringConverter

}// end namespace
