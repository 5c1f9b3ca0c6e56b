using System;
using System.Configuration;
using System.Globalization;

namespace Agilent.Analytical.UIShared
{
    public static class Utility
    {
        /// <summary>
        /// The host's appSettings value for key, converted to T; defaultValue when the key is
        /// missing or its value does not convert.
        /// </summary>
        public static T GetConfigSetting<T>(string key, T defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (value == null)
            {
                return defaultValue;
            }

            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return defaultValue;
            }
        }
    }
}
