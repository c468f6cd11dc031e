/*
 * Presents a wizard step listing simulator models as buttons, so the user can pick the help page
 * for finding that kind of simulator on the network. The constructor builds the button list once:
 * fixed entries for named models, plus generated entries from the SimPadManikinType enum with some
 * values filtered out. The list is then sorted by label. Pressing a button runs one of three
 * handlers. Each handler records which of three help types applies in SelectedHelpType and then
 * advances the wizard with Next.
 */
using ObbeNor.Properties;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ObbeNor
{
    /// <summary>
    /// Display a method on how to search for simulators
    /// </summary>
    internal class HelpFindSimulatorsViewModel : WizardStepWithMessage
    {
        /// <summary>
        /// Filled and sorted once in the constructor. Each entry holds a translated label and a
        /// command that picks the help type.
        /// </summary>
        public List<ButtonItemInfo> ButtonItems { get; set; }
        /// <summary>
        /// The three non-None values group the listed models. Several models can share one help
        /// type.
        /// </summary>
        public enum HelpFindSimulatorType
        {
            None = 0,
            SimMan3G,
            Skagerak,
            Linkbox
        }
        /// <summary>
        /// Stays None until a button handler runs. OnDetectDevices advances without setting it.
        /// </summary>
        public HelpFindSimulatorType SelectedHelpType { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public HelpFindSimulatorsViewModel(ManikinInfo info = null)
        {
            SelectedHelpType = HelpFindSimulatorType.None;

            // Going back is allowed. Going forward is blocked in Start and only happens through a
            // button handler.
            CanGoBack = true;

            ButtonItems = new List<ButtonItemInfo>();
            // SimPad maps to Linkbox, SimBaby and SimMan map to Skagerak, and the five SimMan3G
            // variants below map to SimMan3G.
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimPad, null, new DelegateCommand(OnClickLinkbox, (o) => true)));
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimBaby, null, new DelegateCommand(OnClickSkagerak, (o) => true)));
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimMan, null, new DelegateCommand(OnClickSkagerak, (o) => true)));
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimMan3G, null, new DelegateCommand(OnClick3G, (o) => true)));
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimMan3GEssential, null, new DelegateCommand(OnClick3G, (o) => true)));
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimMan3GEssentialBleeding, null, new DelegateCommand(OnClick3G, (o) => true)));
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimMan3GMystic, null, new DelegateCommand(OnClick3G, (o) => true)));
            ButtonItems.Add(new ButtonItemInfo(Resources.Manikin_SimMan3GTrauma, null, new DelegateCommand(OnClick3G, (o) => true)));
            // Every enum value that survives the filter gets a Linkbox button. Values at or below
            // 23 are checked against one exclusion list, and higher values against the other.
            foreach (SimPadManikinType item in Enum.GetValues(typeof(SimPadManikinType)))
            {
                if ((int)item <= 23)
                {
                    // Don't include the old manikins
                    switch (item)
                    {
                        case SimPadManikinType.MCK_BASIC:
                        case SimPadManikinType.SOUNDS_TRAINER:
                        case SimPadManikinType.MCK_ADULT_MALE:
                        case SimPadManikinType.MCK_ADULT_FEMALE:
                        case SimPadManikinType.MCK_CHILD:
                        case SimPadManikinType.BP_TRAINER:
                        case SimPadManikinType.MCK_INFANT:
                        case SimPadManikinType.ECG_TRAINER:
                        case SimPadManikinType.RA_SIM:
                        case SimPadManikinType.ADV_SKILLTRAINER:
                            continue;
                    }
                }
                else
                {
                    // Don't include the ambulances
                    switch (item)
                    {
                        case SimPadManikinType.SIM_NEW_B_ADV:
                        case SimPadManikinType.RESUSCI_ANNE_PLUS:
                        case SimPadManikinType.RESUSCI_BABY:
                        case SimPadManikinType.RESUSCI_ANNE_PLUS_CPR_D:
                        case SimPadManikinType.RESUSCI_JUNIOR:
                        case SimPadManikinType.NOT_DEFINED:
                            continue;
                    }
                }

                // GetDescription returns the translated DescriptionAttribute text if there is one,
                // otherwise the translated enum name.
                ButtonItems.Add(new ButtonItemInfo(Tools.GetDescription(item), null, new DelegateCommand(OnClickLinkbox, (o) => true)));
            }
            // Orders buttons alphabetically by label with string.CompareTo, which is
            // culture-aware. Duplicate labels are kept.
            ButtonItems.Sort((ButtonItemInfo a, ButtonItemInfo b) =>
            {
                return a.Name.CompareTo(b.Name);
            });
        }

        /// <summary>
        /// The help type is stored before Next is called, so it is already set when the wizard
        /// moves on.
        /// </summary>
        protected void OnClickLinkbox(object button)
        {
            this.SelectedHelpType = HelpFindSimulatorType.Linkbox;

            this.Next();
        }
        protected void OnClickSkagerak(object button)
        {
            this.SelectedHelpType = HelpFindSimulatorType.Skagerak;

            this.Next();
        }
        protected void OnClick3G(object button)
        {
            this.SelectedHelpType = HelpFindSimulatorType.SimMan3G;

            this.Next();
        }

        public override string Title
        {
            get { return Resources.HelpFindSimulatorsTitle; }
        }

        public override void Start(CancellationToken cancellationToken)
        {
            // Disables the plain Next button, so the step is only left by choosing a model.
            IsReadyForNext = false;
        }

        public override void Stop(StopMethod method)
        {
            base.Stop(method);
        }

        /// <summary>
        /// Advances without touching SelectedHelpType, so the value from any earlier choice, or
        /// None, is kept.
        /// </summary>
        protected void OnDetectDevices()
        {
            Next();
        }
    }
}
