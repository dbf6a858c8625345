using System;
using System.Collections.Generic;
using System.Globalization;

namespace Assets.Scripts.UIControllers
{
    /// <summary>
    /// A message box whose title and message are templates holding masks such as %QUANTITY or
    /// %RESOURCE. The texts the box has before the first mask value is set are kept as the
    /// templates, and every set fills all values given so far into them again, so a box reused for
    /// another amount never shows the previous one.
    /// </summary>
    public class UIMaskedMessageBoxController : UIMessageBoxController
    {
        private readonly Dictionary<string, object> _titleMaskValues = new Dictionary<string, object>();
        private readonly Dictionary<string, object> _messageMaskValues = new Dictionary<string, object>();
        private string _titleTemplate;
        private string _messageTemplate;

        public void SetTitleMaskValue(string mask, object value)
        {
            if (_titleTemplate == null)
            {
                _titleTemplate = Title;
            }

            _titleMaskValues[mask] = value;
            Title = Substitute(_titleTemplate, _titleMaskValues);
        }

        public void SetMessageMaskValue(string mask, object value)
        {
            if (_messageTemplate == null)
            {
                _messageTemplate = Message;
            }

            _messageMaskValues[mask] = value;
            Message = Substitute(_messageTemplate, _messageMaskValues);
        }

        /// <summary>
        /// Numbers are written with the invariant culture, e.g. 1500 as "1500"; a null value
        /// leaves an empty string in place of its mask.
        /// </summary>
        private static string Substitute(string template, Dictionary<string, object> maskValues)
        {
            var text = template;
            foreach (KeyValuePair<string, object> pair in maskValues)
            {
                text = text.Replace(pair.Key, Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }

            return text;
        }
    }
}
