/*
 * Holds one manikin entry for display and selection: a read-only name, family type, source and
 * description, plus an enabled flag that picks the tooltip text. Executing its command raises
 * SelectManikinInfoEvent with this entry. ExtraInfo puts the family's description text before the
 * entry's own description.
 */
using System;
using System.Windows;


using System.Windows.Input;

namespace ObbeNor
{
    class ManikinInfo
    {
        private string name;
        private ManikinFamilyType type;
        private string description;
        private object source;
        private bool enabled;

        public ManikinInfo(string name, ManikinFamilyType type, object source, String description, bool enabled)
        {
            this.name = name;
            this.type = type;
            this.source = source;
            this.description = description;
            this.enabled = enabled;
        }

        public ManikinFamilyType Type
        {
            get { return type; }
        }

        public string Name
        {
            get { return name; }
        }

        public object Source
        {
            get { return source; }
        }

        public string Description
        {
            get { return description; }
        }

        public string ExtraInfo
        {
            get { return Tools.GetDescription(type) + ", " + description; }
        }

        public string DisplayName
        {
            get { return name; }
        }

        public string ToolTip
        {
            get
            {
                // A disabled entry explains why it can't be chosen; both texts go through
                // Localization.Translate.
                if (!IsEnabled)
                {
                    return Localization.Translate("You must first disconnect the current user in order to connect.");
                }
                else
                {
                    return Localization.Translate("Click to connect.");
                }
            }
        }

        public bool IsEnabled
        {
            get { return enabled; }
        }

        public event Action<ManikinInfo> SelectManikinInfoEvent;

        void SelectManikinInfo()
        {
            if (SelectManikinInfoEvent != null)
                SelectManikinInfoEvent(this);
        }

        public ICommand SelectManikinInfoCommand
        {
            get
            {
                // Each get creates a new DelegateCommand. Executing any of them raises the event,
                // and nothing happens when no handler is attached.
                return new DelegateCommand(obj => {
                    SelectManikinInfo();
                });
            }
        }
    }
}
