/*
 * Dialog for conversion options whose current choices live in public static fields. The
 * constructor sets the radio buttons from those fields. The Loaded handler checks the registry for
 * an EDR install, sets the air cooler and heat exchanger buttons, and then copies every static
 * field into a private staging field. Click handlers change only the staging fields; Ok_Click
 * copies them back to the statics and closes the window, so closing any other way discards the
 * edits. ReSetStatus restores two of the statics without needing a window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Common
{
	public partial class Options : Window
	{
        /// <summary>
        /// Process-wide options. Inside this class they change only when OK is pressed, except that
        /// a missing EDR install forces the two HYSYS flags to true while the window loads.
        /// </summary>
        public static bool IsEosHYSYSProp = true;
        public static bool IsBalanceStreamRef = false;
        public static bool IsHYSYSAirCooler = true;
        public static bool IsHYSYSHeaterExchanger = true;
        public static bool IgnoreSolvingColumn = false;

        /// <summary>
        /// Staged copies edited by the click handlers. The Loaded handler overwrites them from the
        /// statics, so these initializers matter only before it runs.
        /// </summary>
        private bool local_IsEosHYSYSProp = true;
        private bool local_IsBalanceStreamRef;
        private bool local_IsHYSYSAirCooler = true;
        private bool local_IsHYSYSHeaterExchanger = true;
        private bool local_IgnoreSolvingColumn;
		public Options()
		{
			this.InitializeComponent();
            optionsWin.Title = P2Globalization.GetString("Pro2Options");
            if (IsEosHYSYSProp)
            {
                hysysProp.IsChecked = true;
            }
            else
            {
                aspenPlus.IsChecked = true;
            }
            if (IsBalanceStreamRef)
            {
                balanceStreamRef.IsChecked = true;
            }
            else
            {
                mutiStreamRef.IsChecked = true;
            }
            // Only the true case is applied; otherwise the control keeps its initial state.
            if (IgnoreSolvingColumn)
            {
                IgnoreColumnSolve.IsChecked = true;
            }

            // Runs after the constructor, once the window has loaded, so the controls exist when
            // the buttons are set.
            this.Loaded += (d, e) =>
            {
                //Edr程序安装检测
                bool isEDRInstall = false;
                // EDR counts as installed only when the SOFTWARE\AspenTech\B-JAC key under
                // HKEY_LOCAL_MACHINE opens. Any exception, such as a missing SOFTWARE key or
                // denied access, is logged and leaves it counted as not installed.
                try
                {
                    using RegistryKey rkSoftware = Registry.LocalMachine.OpenSubKey(@"SOFTWARE");
                    using RegistryKey rkAspenTech = rkSoftware.OpenSubKey(@"AspenTech");
                    if (rkAspenTech != null && rkAspenTech.OpenSubKey("B-JAC") != null)
                    {
                        isEDRInstall = true;
                    }
                }
                catch (Exception)
                {
                    DebugPrint.OutputDebugString(DebugLevel.Convert, WarningLevel.Error, P2Globalization.GetString("UnableGetEDRInfo"));
                }
                // Without EDR the EDR buttons are disabled and the static flags themselves are
                // set, so the HYSYS choice holds even if the dialog is cancelled.
                if (!isEDRInstall)
                {
                    edrAirCooler.IsEnabled = false;
                    edrHeaterExchanger.IsEnabled = false;
                    IsHYSYSAirCooler = IsHYSYSHeaterExchanger = true;
                }

                if (IsHYSYSAirCooler)
                {
                    hysysAirCooler.IsChecked = true;
                }
                else
                {
                    edrAirCooler.IsChecked = true;
                }

                if (IsHYSYSHeaterExchanger)
                {
                    hysysHeaterExchanger.IsChecked = true;
                }
                else
                {
                    edrHeaterExchanger.IsChecked = true;
                }

                // The staging copies are taken after the EDR check, so they include any forced
                // HYSYS values.
                local_IsEosHYSYSProp = IsEosHYSYSProp;
                local_IsBalanceStreamRef = IsBalanceStreamRef;
                local_IsHYSYSAirCooler = IsHYSYSAirCooler;
                local_IsHYSYSHeaterExchanger = IsHYSYSHeaterExchanger;
                local_IgnoreSolvingColumn = IgnoreSolvingColumn;
            };

        }

        /// <summary>
        /// Lets the caller lock or unlock the property-method choice on this window only; the value
        /// is not stored in any static field.
        /// </summary>
        public void SetEosPropStatus(bool isEnable)
        {
            eosSelection.IsEnabled = isEnable;
        }

        /// <summary>
        /// Only the property method and stream reference flags return to their defaults; the air
        /// cooler, heat exchanger and column flags keep their values.
        /// </summary>
        public static void ReSetStatus()
        {
            IsEosHYSYSProp = true;
            IsBalanceStreamRef = false;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called from XAML"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // All five flags are committed together. Pressing OK with no clicks writes back the
            // values copied at load, which leaves the statics as they were.
            IsEosHYSYSProp = local_IsEosHYSYSProp;
            IsBalanceStreamRef = local_IsBalanceStreamRef;
            IsHYSYSAirCooler = local_IsHYSYSAirCooler;
            IsHYSYSHeaterExchanger = local_IsHYSYSHeaterExchanger;
            IgnoreSolvingColumn = local_IgnoreSolvingColumn;
            Close();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "e"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void hysysProp_Click(object sender, RoutedEventArgs e)
        {
            // Only this button's state is read and sender is ignored, so the result is right
            // whichever control raised the event.
            if (hysysProp.IsChecked == true)
            {
                local_IsEosHYSYSProp = true;
            }
            else
            {
                local_IsEosHYSYSProp = false;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "e"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void balanceStreamRef_Click(object sender, RoutedEventArgs e)
        {
            if (balanceStreamRef.IsChecked == true)
            {
                local_IsBalanceStreamRef = true;
            }
            else
            {
                local_IsBalanceStreamRef = false;
            }
        }

        // Option for Air Cooler and H. Exchanger When Convert H->E
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "e"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void airCooler_Click(object sender, RoutedEventArgs e)
        {
            // The EDR choice is stored as false in the HYSYS flag, so reading the HYSYS button
            // alone covers both buttons of the pair.
            if (hysysAirCooler.IsChecked == true)
            {
                local_IsHYSYSAirCooler = true;
            }
            else
            {
                local_IsHYSYSAirCooler = false;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "e"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void heaterExchanger_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the air cooler: an unchecked HYSYS button means the EDR heat
            // exchanger is chosen.
            if (hysysHeaterExchanger.IsChecked == true)
            {
                local_IsHYSYSHeaterExchanger = true;
            }
            else
            {
                local_IsHYSYSHeaterExchanger = false;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "e"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void IgnoreColumnSolve_Click(object sender, RoutedEventArgs e)
        {
            // The staged value follows the control's checked state; an indeterminate state counts
            // as false.
            if (IgnoreColumnSolve.IsChecked == true)
            {
                local_IgnoreSolvingColumn = true;
            }
            else
            {
                local_IgnoreSolvingColumn = false;
            }
        }
    }
}
