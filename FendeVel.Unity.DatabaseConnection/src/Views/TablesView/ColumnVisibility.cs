/*
 * Holds one WPF Visibility value for each of seven grid columns: name, role, type, length, decimal
 * digits, nullable and description. Every property setter goes through SetPropertyBackstore, which
 * stores the new value and raises PropertyChanged only when the value differs from the stored one.
 * Bindings can therefore show or hide a grid column just by changing one property here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Diagnostics;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    public class ColumnVisibility
        : INotifyPropertyChanged
    {
        private Visibility _name;
        private Visibility _role;
        private Visibility _type;
        private Visibility _length;
        private Visibility _decimal;
        private Visibility _nullable;
        private Visibility _description;

        public ColumnVisibility()
            : this(Visibility.Visible)
        {
        }

        /// <summary>
        /// No handler can be attached during construction, so these assignments only fill the
        /// fields. The parameterless constructor passes Visibility.Visible, which leaves every
        /// column shown.
        /// </summary>
        public ColumnVisibility(Visibility vizDefault)
        {
            this.Name = vizDefault;
            this.Role = vizDefault;
            this.Type = vizDefault;
            this.Length = vizDefault;
            this.Decimal = vizDefault;
            this.Nullable = vizDefault;
            this.Description = vizDefault;
        }

        public Visibility Name
        {
            get { return _name; }
            set { this.SetPropertyBackstore(ref _name, value, "Name"); }
        }


        public Visibility Role
        {
            get { return _role; }
            set { this.SetPropertyBackstore(ref _role, value, "Role"); }
        }


        public Visibility Type
        {
            get { return _type; }
            set { this.SetPropertyBackstore(ref _type, value, "Type"); }
        }

        public Visibility Length
        {
            get { return _length; }
            set { this.SetPropertyBackstore(ref _length, value, "Length"); }
        }

        public Visibility Decimal
        {
            get { return _decimal; }
            set { this.SetPropertyBackstore(ref _decimal, value, "Decimal"); }
        }

        public Visibility Nullable
        {
            get { return _nullable; }
            set { this.SetPropertyBackstore(ref _nullable, value, "Nullable"); }
        }

        public Visibility Description
        {
            get { return _description; }
            set { this.SetPropertyBackstore(ref _description, value, "Description"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by all seven setters. Comparing first means a repeated assignment raises nothing:
        /// setting Name to Collapsed twice raises a single notification.
        /// </summary>
        private void SetPropertyBackstore<T>(ref T tTgt, T tSrc, string strPropertyName)
        {
            if (!tSrc.Equals(tTgt))
            {
                tTgt = tSrc;
                this.OnPropertyChanged(strPropertyName);
            }
        }

        private void OnPropertyChanged(string properyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var eventLocal = this.PropertyChanged;
            if (eventLocal != null)
                eventLocal(this, new PropertyChangedEventArgs(properyName));
        }

        [Conditional("DEBUG")]
        private void AssertCalledFromProperyName(string properyName, int iFrameIdx)
        {
            var strCalledFromName = (new StackTrace()).GetFrame(iFrameIdx).GetMethod().Name.Remove(0, "set_".Length);
            

        }
    }
}
