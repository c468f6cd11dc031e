/*
 * Wizard step that offers one button to scan for simulators, which calls Next. Start keeps the
 * regular Next disabled, so that button is the only way forward.
 */
using System.Collections.Generic;
using System.Threading;

namespace ObbeNor
{
	class HelpFindLinkboxViewModel : WizardStepWithMessage
	{
		public List<ButtonItemInfo> ButtonItems { get; set; }

		public HelpFindLinkboxViewModel()
		{
			ButtonItems = new List<ButtonItemInfo>();
			ButtonItems.Add(new ButtonItemInfo(ObbeNor.Properties.Resources.Button_ScanForSimulators, null, new DelegateCommand(o => Next())));
		}

		public override string Title
		{
            get { return ObbeNor.Properties.Resources.AppTitle; }
		}

		public override void Start(CancellationToken cancellationToken)
		{
			IsReadyForNext = false;
		}

		public override void Stop(StopMethod method)
		{
			base.Stop(method);
		}
	}
}
