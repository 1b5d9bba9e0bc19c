/*
 * Shows one Profile's settings in a page of controls and writes every user edit straight back to
 * the profile that MainWindow reports as selected. The constructor builds the GPU and display
 * lists and registers Loaded handlers. On load, ApplyProfileToUI copies the profile into the
 * controls and then runs each selection handler once, so that dependent panels are shown or
 * hidden. After that, each control handler stores its value in the profile and calls
 * MainWindow.ProfileChanged. Every handler that touches the profile returns early until the page
 * is loaded, because the hosting MainWindow is only reachable through Window.GetWindow after load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Wpf.Ui;
using Wpf.Ui.Controls;

namespace UI.Pages
{
    /// <summary>
    /// Interaction logic for ProfilePage.xaml
    /// </summary>
    public partial class ProfilePage : Page
    {
        /// <summary>
        /// Builds the page for the given profile: adjusts that profile's LSFG3Target default,
        /// queues window setup and profile display for Loaded, and fills the GPU and display
        /// pickers.
        /// </summary>
        public ProfilePage(Profile profile)
        {
            InitializeComponent();

            // Registered before the handler that applies the profile, so it runs first on each
            // Loaded event. It assumes the hosting window is a MainWindow and sets the visibility
            // of four of its buttons for this page.
            Loaded += (sender, e) =>
            {
                var window = Window.GetWindow(this) as MainWindow;
                window.ScaleButton.Visibility = Visibility.Visible;
                window.SteamButton.Visibility = Visibility.Collapsed;
                window.DiscordButton.Visibility = Visibility.Collapsed;
                window.LicensesButton.Visibility = Visibility.Collapsed;
            };

            // A target of 0 is replaced with the current DWM refresh rate, rounded to a whole
            // number and stored in the profile itself; for example, 59.94 becomes 60.
            if (profile.LSFG3Target == 0)
            {
                profile.LSFG3Target = (float)Math.Round(Core.GetDwmRefreshRate());
            }

            // The profile is applied on Loaded rather than right away because the handlers that
            // ApplyProfileToUI invokes return early while IsLoaded is false.
            Loaded += (sender, e) =>
            {
                ApplyProfileToUI(profile);
            };

            // Gpu
            List<string> gpus = [UI.Resources.Strings.Main_PreferredGpu_Auto];
            // The "Auto" entry is always at index 0. Adapter names are appended only when there
            // are two or more, so a machine with a single adapter offers only "Auto". Saved
            // PreferredGpuId values are indexes into this list.
            string[] adapters = Core.GetAdapters();
            if (adapters.Length > 1)
            {
                gpus.AddRange(adapters);
            }
            PreferredGpu.MaxWidth = PreferredGpu.ActualWidth;
            PreferredGpu.ItemsSource = gpus;

            // Displays
            List<string> displays = [UI.Resources.Strings.Main_OutputDisplay_Auto];
            // Built the same way as the GPU list: "Auto" at index 0, followed by the display names
            // only when there is more than one display. OutputDisplayId indexes into this list.
            string[] outputDisplays = Core.GetDisplays();
            if (outputDisplays.Length > 1)
            {
                displays.AddRange(outputDisplays);
            }
            OutputDisplay.MaxWidth = OutputDisplay.ActualWidth;
            OutputDisplay.ItemsSource = displays;
        }

        /// <summary>
        /// Copies each profile field into its control, converts two older frame-generation values,
        /// and clamps the GPU and display indexes to the lists that exist. It then calls each
        /// selection handler directly. Those calls refresh dependent visibility and write the
        /// values back even where setting the control raised no change event because the value was
        /// already the same.
        /// </summary>
        public void ApplyProfileToUI(Profile profile)
        {
            GameProfileTitle.Text = string.Format(UI.Resources.Strings.Main_Status_Profile, profile.Title);

            ScalingMode.SelectedIndex = (int)profile.ScalingMode;
            ScalingFitMode.SelectedIndex = (int)profile.ScalingFitMode;
            ScaleFactor.Value = profile.ScaleFactor;
            ResizeBeforeScaling.IsChecked = profile.ResizeBeforeScaling;

            ScalingType.SelectedIndex = (int)profile.ScalingType;
            Anime4kType.SelectedIndex = (int)profile.Anime4kType;

            // The sharpness slider is shared, so its value comes from LS1Sharpness when the
            // scaling type is LS1 and from Sharpness for every other type.
            if (profile.ScalingType == Profile.ScalingTypeEnum.LS1)
            {
                Sharpness.Value = profile.LS1Sharpness;
            } else
            {
                Sharpness.Value = profile.Sharpness;
            }

            FsrOptimized.IsChecked = profile.FSRType == Profile.FSRTypeEnum.OPTIMIZED;
            LS1Performance.IsChecked = profile.LS1Type == Profile.LS1TypeEnum.PERFORMANCE;
            VRS.IsChecked = profile.VRS;

            // The older frame-generation values are converted in place on the profile itself:
            // LSFI1 becomes LSFG1 and LSFI becomes LSFG2. This happens before the enum is used as
            // a combo box index below.
            if (profile.FrameGeneration == Profile.FrameGenerationEnum.LSFI1)
            {
                profile.FrameGeneration = Profile.FrameGenerationEnum.LSFG1;
            }

            if (profile.FrameGeneration == Profile.FrameGenerationEnum.LSFI)
            {
                profile.FrameGeneration = Profile.FrameGenerationEnum.LSFG2;
            }

            // The enum value is used directly as the item index, so the order of the combo box
            // items must match the order of FrameGenerationEnum. The same holds for every other
            // SelectedIndex cast in this page.
            FrameGeneration.SelectedIndex = (int)profile.FrameGeneration;

            LSFG2Mode.SelectedIndex = (int)profile.LSFG2Mode;

            LSFG3Mode.SelectedIndex = (int)profile.LSFG3Mode1;
            LSFG3Multiplier.Value = profile.LSFG3Multiplier;
            LSFG3Target.Value = profile.LSFG3Target;
            LSFGPerformance.IsChecked = profile.LSFGSize == Profile.LSFGSizeEnum.PERFORMANCE;
            LSFGFlowScale.Value = profile.LSFGFlowScale;

            ClipCursor.IsChecked = profile.ClipCursor;
            AdjustCursorSpeed.IsChecked = profile.AdjustCursorSpeed;
            HideCursor.IsChecked = profile.HideCursor;
            ScaleCursor.IsChecked = profile.ScaleCursor;

            SyncMode.SelectedIndex = (int)profile.SyncMode;
            MaxFrameLatency.Value = profile.MaxFrameLatency;
            GsyncSupport.IsChecked = profile.GsyncSupport;
            HdrSupport.IsChecked = profile.HdrSupport;
            DrawFps.IsChecked = profile.DrawFps;
            CaptureApi.SelectedIndex = (int)profile.CaptureApi;
            QueueTarget.Value = profile.QueueTarget;
            MultiDisplayMode.IsChecked = profile.MultiDisplayMode;

            // A stored index that is past the end of the current list falls back to 0 ("Auto").
            // For example, id 2 saved with items [Auto, A, B] becomes 0 on a machine with one
            // adapter, where the list is just [Auto].
            if (profile.PreferredGpuId < PreferredGpu.Items.Count)
            {
                PreferredGpu.SelectedIndex = profile.PreferredGpuId;
            }
            else
            {
                PreferredGpu.SelectedIndex = 0;
            }

            // Same fallback as the GPU index: an index that is out of range for the current
            // display list selects "Auto".
            if (profile.OutputDisplayId < OutputDisplay.Items.Count)
            {
                OutputDisplay.SelectedIndex = profile.OutputDisplayId;
            }
            else
            {
                OutputDisplay.SelectedIndex = 0;
            }

            // The crop values are assigned as text, not as Value. Their ValueChanged handlers
            // store them in the profile as integers.
            CropLeft.Text = profile.CropInputLeft.ToString();
            CropTop.Text = profile.CropInputTop.ToString();
            CropRight.Text = profile.CropInputRight.ToString();
            CropBottom.Text = profile.CropInputBottom.ToString();

            // These direct calls pass null arguments. That works because none of these handlers
            // reads sender or e.
            ScalingMode_SelectionChanged(null, null);
            ScalingFitMode_SelectionChanged(null, null);
            ScalingType_SelectionChanged(null, null);
            FrameGeneration_SelectionChanged(null, null);
            LSFG2Mode_SelectionChanged(null, null);
            LSFG3Mode_SelectionChanged(null, null);
            SyncMode_SelectionChanged(null, null);
            CaptureApi_SelectionChanged(null, null);
            PreferredGpu_SelectionChanged(null, null);
            OutputDisplay_SelectionChanged(null, null);
        }

        /// <summary>
        /// Stores the scaling mode and switches panels: index 0 shows the automatic-mode panel, and
        /// any other index shows the custom-mode panel.
        /// </summary>
        private void ScalingMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Before load, for example while InitializeComponent sets initial values, there is no
            // MainWindow to reach, so nothing is stored.
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().ScalingMode = (Profile.ScalingModeEnum)ScalingMode.SelectedIndex;

            if (ScalingMode.SelectedIndex == 0)
            {
                AutoScalingModeContainer.Visibility = Visibility.Visible;
                CustomScalingModeContainer.Visibility = Visibility.Collapsed;
            }
            else
            {
                AutoScalingModeContainer.Visibility = Visibility.Collapsed;
                CustomScalingModeContainer.Visibility = Visibility.Visible;
            }

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the fit mode. No other control depends on it.
        /// </summary>
        private void ScalingFitMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().ScalingFitMode = (Profile.ScalingFitModeEnum)ScalingFitMode.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the scaling type, then shows only the option panels that belong to it. FSR
        /// options appear at index 2, LS1 options at index 1, and VRS and Anime4k at index 6. The
        /// sharpness range and the ScaleFactor step are also adjusted for the type.
        /// </summary>
        private void ScalingType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().ScalingType = (Profile.ScalingTypeEnum)ScalingType.SelectedIndex;

            if (ScalingType.SelectedIndex == 2)
            {
                FsrOptimizedContainer.Visibility = Visibility.Visible;
            }
            else
            {
                FsrOptimizedContainer.Visibility = Visibility.Collapsed;
            }

            if (ScalingType.SelectedIndex == 1)
            {
                LS1PerformanceContainer.Visibility = Visibility.Visible;
            }
            else
            {
                LS1PerformanceContainer.Visibility = Visibility.Collapsed;
            }

            if (ScalingType.SelectedIndex == 6)
            {
                VRSContainer.Visibility = Visibility.Visible;
            }
            else
            {
                VRSContainer.Visibility = Visibility.Collapsed;
            }

            // Indexes 2 to 5 share the profile's Sharpness field with a maximum of 10, while LS1
            // (index 1) uses LS1Sharpness with a maximum of 4. Setting the value raises
            // Sharpness_ValueChanged, which writes it back to the same field, chosen by this same
            // index test.
            if (ScalingType.SelectedIndex == 2 || ScalingType.SelectedIndex == 3 || ScalingType.SelectedIndex == 5 || ScalingType.SelectedIndex == 4)
            {
                SharpnessContainer.Visibility = Visibility.Visible;
                Sharpness.Maximum = 10;
                Sharpness.Value = (Window.GetWindow(this) as MainWindow).GetSelectedProfile().Sharpness;
            }
            else if (ScalingType.SelectedIndex == 1)
            {
                SharpnessContainer.Visibility = Visibility.Visible;
                Sharpness.Value = (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LS1Sharpness;
                Sharpness.Maximum = 4;
            }
            else
            {
                SharpnessContainer.Visibility = Visibility.Collapsed;
            }

            if (ScalingType.SelectedIndex == 6)
            {
                Anime4kContainer.Visibility = Visibility.Visible;
            }
            else
            {
                Anime4kContainer.Visibility = Visibility.Collapsed;
            }

            // Index 9 allows whole factors only, so 1.7 becomes 2 and the step becomes 1.
            if (ScalingType.SelectedIndex == 9)
            {
                ScaleFactor.Value = Math.Round((double)ScaleFactor.Value);
                ScaleFactor.SmallChange = 1;
            }
            else if (ScalingType.SelectedIndex == 7)
            {
                // Index 7 keeps factors on even tenths with a step of 0.2. The value is rounded to
                // one decimal, and an odd tenths digit is lowered by 0.1. Example: 1.46 rounds to
                // 1.5, the tenths digit 5 is odd, so the result is 1.4.
                ScaleFactor.Value = Math.Round((double)ScaleFactor.Value, 1);
                // The tenths digit is the fractional part times 10, rounded so that 0.4 * 10
                // cannot land just below 4 and truncate to the wrong digit.
                if ((int)Math.Round((((double)ScaleFactor.Value - Math.Truncate((double)ScaleFactor.Value)) * 10), 0) % 2 != 0)
                {
                    ScaleFactor.Value -= 0.1;
                }
                ScaleFactor.SmallChange = 0.2;
            }
            else
            {
                // All other types keep up to three decimals with a step of 0.1.
                ScaleFactor.Value = Math.Round((double)ScaleFactor.Value, 3);
                ScaleFactor.SmallChange = 0.1;
            }

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Blocks typed text whose first character is not a digit, unless the whole text is exactly
        /// the current culture's decimal separator. Example: with a comma-decimal culture, "," is
        /// accepted and "." is rejected.
        /// </summary>
        private void ScaleFactor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0 && !char.IsDigit(e.Text[0]) &&
                !Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator.Equals(e.Text))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the scale factor. A cleared box, whose value text is empty, is reset to 1 first.
        /// </summary>
        private void ScaleFactor_ValueChanged(object sender, RoutedEventArgs args)
        {
            if (!IsLoaded) return;

            if (ScaleFactor.Value.ToString() == "")
            {
                ScaleFactor.Value = 1;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().ScaleFactor = (double)ScaleFactor.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores whether to resize before scaling, taken from the toggle's checked state.
        /// </summary>
        private void ResizeBeforeScaling_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().ResizeBeforeScaling = ResizeBeforeScaling.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Writes the slider value, truncated to an int, to the sharpness field that matches the
        /// current scaling type.
        /// </summary>
        private void Sharpness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!IsLoaded) return;

            // For types with no sharpness option the value is not stored, but ProfileChanged is
            // still called.
            if (ScalingType.SelectedIndex == 2 || ScalingType.SelectedIndex == 3 || ScalingType.SelectedIndex == 5 || ScalingType.SelectedIndex == 4)
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().Sharpness = (int)Sharpness.Value;
            }
            else if (ScalingType.SelectedIndex == 1)
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LS1Sharpness = (int)Sharpness.Value;
            }

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Maps the toggle to the FSR type: checked means OPTIMIZED and unchecked means ORIGINAL.
        /// </summary>
        private void FsrOptimized_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (FsrOptimized.IsChecked.Value)
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().FSRType = Profile.FSRTypeEnum.OPTIMIZED;
            }
            else
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().FSRType = Profile.FSRTypeEnum.ORIGINAL;
            }

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Maps the toggle to the LS1 type: checked means PERFORMANCE and unchecked means BALANCED.
        /// </summary>
        private void LS1Performance_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (LS1Performance.IsChecked.Value)
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LS1Type = Profile.LS1TypeEnum.PERFORMANCE;
            }
            else
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LS1Type = Profile.LS1TypeEnum.BALANCED;
            }

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the VRS toggle. Its panel is shown only for scaling type index 6.
        /// </summary>
        private void VRS_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().VRS = VRS.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the Anime4k variant chosen from the combo box, by index.
        /// </summary>
        private void Anime4kType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().Anime4kType = (Profile.Anime4kTypeEnum)Anime4kType.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Sets panel visibility for the frame-generation mode, then stores it. Index 1 shows the
        /// LSFG3 panel, index 2 shows the LSFG2 panel, and both show the performance and flow-scale
        /// options.
        /// </summary>
        private void FrameGeneration_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            if (FrameGeneration.SelectedIndex == 2 || FrameGeneration.SelectedIndex == 1)
            {
                LSFGPerformanceContainer.Visibility = Visibility.Visible;
            }
            else
            {
                LSFGPerformanceContainer.Visibility = Visibility.Collapsed;
            }
            // The flow-scale panel is collapsed here for every index except 2. The index 1 branch
            // below shows it again, so these two blocks must stay in this order.
            if (FrameGeneration.SelectedIndex == 2)
            {
                LSFG2Container.Visibility = Visibility.Visible;
                LSFGFlowScaleContainer.Visibility = Visibility.Visible;
            }
            else
            {
                LSFG2Container.Visibility = Visibility.Collapsed;
                LSFGFlowScaleContainer.Visibility = Visibility.Collapsed;
            }
            // The else branch hides only the LSFG3 panel, because the flow-scale panel has already
            // been set above.
            if (FrameGeneration.SelectedIndex == 1)
            {
                LSFG3Container.Visibility = Visibility.Visible;
                LSFGFlowScaleContainer.Visibility = Visibility.Visible;
            }
            else
            {
                LSFG3Container.Visibility = Visibility.Collapsed;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().FrameGeneration = (Profile.FrameGenerationEnum)FrameGeneration.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the LSFG2 mode from the combo box index.
        /// </summary>
        private void LSFG2Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LSFG2Mode = (Profile.LSFG2ModeEnum)LSFG2Mode.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the LSFG3 mode in LSFG3Mode1 and picks which input to show: index 0 shows the
        /// multiplier, and any other index shows the target.
        /// </summary>
        private void LSFG3Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LSFG3Mode1 = (Profile.LSFG3ModeEnum)LSFG3Mode.SelectedIndex;

            if (LSFG3Mode.SelectedIndex == 0)
            {
                LSFG3MultiplierContainer.Visibility = Visibility.Visible;
                LSFG3TargetContainer.Visibility = Visibility.Collapsed;
            }
            else
            {
                LSFG3MultiplierContainer.Visibility = Visibility.Collapsed;
                LSFG3TargetContainer.Visibility = Visibility.Visible;
            }

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the multiplier as a float, rounded to three decimals. A cleared box is reset to 2
        /// first.
        /// </summary>
        private void LSFG3Multiplier_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (LSFG3Multiplier.Value.ToString() == "")
            {
                LSFG3Multiplier.Value = 2;
            }

            // Assigning the rounded value can raise this handler again. The second pass finds the
            // value already rounded.
            LSFG3Multiplier.Value = Math.Round((double)LSFG3Multiplier.Value, 3);

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LSFG3Multiplier = (float)LSFG3Multiplier.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }
        /// <summary>
        /// Uses the same input filter as ScaleFactor: digits, or the culture's decimal separator
        /// entered on its own.
        /// </summary>
        private void LSFG3Multiplier_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0 && !char.IsDigit(e.Text[0]) &&
                !Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator.Equals(e.Text))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the target as a float, rounded to three decimals. A cleared box falls back to the
        /// rounded DWM refresh rate, which matches the default the constructor gives a zero target.
        /// </summary>
        private void LSFG3Target_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (LSFG3Target.Value.ToString() == "")
            {
                LSFG3Target.Value = Math.Round(Core.GetDwmRefreshRate());
            }

            LSFG3Target.Value = Math.Round((double)LSFG3Target.Value, 3);

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LSFG3Target = (float)LSFG3Target.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Uses the same digit-or-decimal-separator filter as the other decimal boxes.
        /// </summary>
        private void LSFG3Target_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0 && !char.IsDigit(e.Text[0]) &&
                !Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator.Equals(e.Text))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps the toggle to the LSFG size: checked means PERFORMANCE and unchecked means
        /// BALANCED.
        /// </summary>
        private void LSFGPerformance_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (LSFGPerformance.IsChecked.Value)
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LSFGSize = Profile.LSFGSizeEnum.PERFORMANCE;
            }
            else
            {
                (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LSFGSize = Profile.LSFGSizeEnum.BALANCED;
            }

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the flow-scale slider value truncated to an int, so 75.9 is stored as 75.
        /// </summary>
        private void LSFGFlowScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().LSFGFlowScale = (int)LSFGFlowScale.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }
        /// <summary>
        /// Stores the cursor-clipping toggle.
        /// </summary>
        private void ClipCursor_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().ClipCursor = ClipCursor.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the cursor-speed toggle.
        /// </summary>
        private void AdjustCursorSpeed_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().AdjustCursorSpeed = AdjustCursorSpeed.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the hide-cursor toggle.
        /// </summary>
        private void HideCursor_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().HideCursor = HideCursor.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the cursor-scaling toggle.
        /// </summary>
        private void ScaleCursor_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().ScaleCursor = ScaleCursor.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the sync mode from the combo box index.
        /// </summary>
        private void SyncMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().SyncMode = (Profile.SyncModeEnum)SyncMode.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Accepts digits only, with no decimal separator, because the value is stored as an int.
        /// </summary>
        private void MaxFrameLatency_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0 && !char.IsDigit(e.Text[0]))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the latency as an int. A cleared box is reset to 3 first.
        /// </summary>
        private void MaxFrameLatency_ValueChanged(object sender, RoutedEventArgs args)
        {
            if (!IsLoaded) return;

            if (MaxFrameLatency.Value.ToString() == "")
            {
                MaxFrameLatency.Value = 3;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().MaxFrameLatency = (int)MaxFrameLatency.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the G-Sync support toggle.
        /// </summary>
        private void GsyncSupport_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().GsyncSupport = GsyncSupport.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the HDR support toggle.
        /// </summary>
        private void HdrSupport_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().HdrSupport = HdrSupport.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the FPS overlay toggle.
        /// </summary>
        private void DrawFps_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().DrawFps = DrawFps.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the capture API from the combo box index.
        /// </summary>
        private void CaptureApi_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().CaptureApi = (Profile.CaptureApiEnum)CaptureApi.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the queue target as an int. A cleared box is reset to 1 first.
        /// </summary>
        private void QueueTarget_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (QueueTarget.Value.ToString() == "")
            {
                QueueTarget.Value = 1;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().QueueTarget = (int)QueueTarget.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Accepts digits only, with no decimal separator.
        /// </summary>
        private void QueueTarget_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0 && !char.IsDigit(e.Text[0]))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the multi-display toggle.
        /// </summary>
        private void MultiDisplayMode_Toggled(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().MultiDisplayMode = MultiDisplayMode.IsChecked.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Shared by all four crop boxes. It accepts digits only, so values stay whole,
        /// non-negative pixel counts when typed.
        /// </summary>
        private void Crop_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Length > 0 && !char.IsDigit(e.Text[0]))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each crop handler resets a cleared box to 0 and stores the value as an int in the
        /// matching CropInput field.
        /// </summary>
        private void CropTop_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (CropTop.Value.ToString() == "")
            {
                CropTop.Value = 0;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().CropInputTop = (int)CropTop.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Same handling as the top edge, for the left crop.
        /// </summary>
        private void CropLeft_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (CropLeft.Value.ToString() == "")
            {
                CropLeft.Value = 0;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().CropInputLeft = (int)CropLeft.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Same handling, for the right crop.
        /// </summary>
        private void CropRight_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (CropRight.Value.ToString() == "")
            {
                CropRight.Value = 0;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().CropInputRight = (int)CropRight.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Same handling, for the bottom crop.
        /// </summary>
        private void CropBottom_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;

            if (CropBottom.Value.ToString() == "")
            {
                CropBottom.Value = 0;
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().CropInputBottom = (int)CropBottom.Value;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Stores the index of the selected entry, not its name, so the saved value depends on the
        /// adapter order that Core.GetAdapters returns. "Auto" at index 0 has no tooltip. Any other
        /// entry shows its full name as the tooltip.
        /// </summary>
        private void PreferredGpu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            if (PreferredGpu.SelectedIndex == 0)
            {
                PreferredGpu.ToolTip = null;
            }
            else
            {
                PreferredGpu.ToolTip = PreferredGpu.SelectedItem.ToString();
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().PreferredGpuId = PreferredGpu.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Works the same way as the GPU picker: it stores the position in the display list and
        /// shows the full display name as the tooltip for anything other than "Auto".
        /// </summary>
        private void OutputDisplay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            if (OutputDisplay.SelectedIndex == 0)
            {
                OutputDisplay.ToolTip = null;
            }
            else
            {
                OutputDisplay.ToolTip = OutputDisplay.SelectedItem.ToString();
            }

            (Window.GetWindow(this) as MainWindow).GetSelectedProfile().OutputDisplayId = OutputDisplay.SelectedIndex;

            (Window.GetWindow(this) as MainWindow)?.ProfileChanged();
        }

        /// <summary>
        /// Switches between a one-column layout below 800 pixels of width and a two-column layout
        /// otherwise. The four cards are moved out of whichever column holds them into the column
        /// that suits the width.
        /// </summary>
        private void UniformGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Width < 800)
            {
                UniformGrid.Columns = 1;
                UniformGrid.Rows = 1;

                LeftColumn.Margin = new Thickness(0, 0, 0, 0);
                RightColumn.Margin = new Thickness(0, 8, 0, 0);

                LeftColumn.MaxWidth = 600;
                RightColumn.MaxWidth = 600;

                // The parent is found through ScalingCard alone, so all four cards must share one
                // StackPanel parent. They are removed before being re-added because a WPF element
                // can have only one parent; this also lets repeated size changes run without
                // error.
                DependencyObject parent = VisualTreeHelper.GetParent(ScalingCard);
                (parent as StackPanel).Children.Remove(ScalingCard);
                (parent as StackPanel).Children.Remove(RenderingCard);
                (parent as StackPanel).Children.Remove(GpuDisplayCard);
                (parent as StackPanel).Children.Remove(BehaviorCard);

                // In the single column, the cards are inserted between LeftColumn's own children.
                // Positions 5 and 7 count the two cards already inserted at 1 and 2, so changing
                // the insert order changes where each card ends up.
                LeftColumn.Children.Insert(1, ScalingCard);
                LeftColumn.Children.Insert(2, RenderingCard);

                LeftColumn.Children.Insert(5, GpuDisplayCard);
                LeftColumn.Children.Insert(7, BehaviorCard);

                ScalingCard.Margin = new Thickness(0, 8, 0, 0);
            } else
            {
                // The two-column layout uses narrower columns, 450 instead of 600, with a 4-pixel
                // gap on each inner side.
                UniformGrid.Columns = 2;
                UniformGrid.Rows = 1;

                LeftColumn.Margin = new Thickness(0, 0, 4, 0);
                RightColumn.Margin = new Thickness(4, 0, 0, 0);

                LeftColumn.MaxWidth = 450;
                RightColumn.MaxWidth = 450;

                DependencyObject parent = VisualTreeHelper.GetParent(ScalingCard);
                (parent as StackPanel).Children.Remove(ScalingCard);
                (parent as StackPanel).Children.Remove(RenderingCard);
                (parent as StackPanel).Children.Remove(GpuDisplayCard);
                (parent as StackPanel).Children.Remove(BehaviorCard);

                // In the wide layout, the four cards are appended after any existing RightColumn
                // content, in this fixed order.
                RightColumn.Children.Add(ScalingCard);
                RightColumn.Children.Add(RenderingCard);
                RightColumn.Children.Add(GpuDisplayCard);
                RightColumn.Children.Add(BehaviorCard);

                ScalingCard.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Lets Enter end editing in a number box by moving focus away from it.
        /// </summary>
        private void NumberBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // The box's focus scope is cleared first, then keyboard focus, so that the box
                // loses both logical and keyboard focus.
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope((NumberBox)sender), null);
                Keyboard.ClearFocus();
            }
        }
    }
}
