/*
 * Wraps locale details as an IEntity: ISOName, Locale, LocaleType and IsReadOnly carry data, while
 * Name, Type and ID always return null.
 */
using System;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class LocaleInfoClassWrapper: IEntity
    {
        public string ISOName { get; set; }
        public string Locale { get; set; }
        public string LocaleType { get; set; }

        public bool IsReadOnly { get; set; }

        #region IEntity Members

        public string Name
        {
            get { return null; }
        }

        public string Type
        {
            get { return null; }
        }

        public string ID
        {
            get { return null; }
        }

        #endregion
    }
}
