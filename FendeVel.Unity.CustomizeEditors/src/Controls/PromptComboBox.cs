/*
 * Each new combo box loads a fresh resource dictionary from the Unity.CustomizeEditors assembly
 * and takes its "PromptComboBox" style.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.Controls {
    public class PromptComboBox : ComboBox {
        public PromptComboBox() {
            ResourceDictionary dic = new ResourceDictionary();
            dic.Source = new Uri("pack://application:,,,/Unity.CustomizeEditors;component/CustomizeEditorDictionary.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)dic["PromptComboBox"];
        }
    }
}
