/*
 * Lets the user pick the external network for the wizard. Start asks the router for a site survey
 * and copies routerData.Sites into SiteItems, which the view lists. The chosen network is held in
 * one field that both Site and HiddenNetwork write, so picking from the list and typing a hidden
 * network name replace each other. IsReadyForNext tracks whether a network is held, and Message
 * reports scan progress and results.
 */
using System;
using System.Collections.ObjectModel;

namespace JaltaVik
{
    class ClientNetworkViewModel : WizardStep
    {
        IRouter router;
        IRouterData routerData;
        ObservableCollection<Site> siteItems = new ObservableCollection<Site>();

        Site site;
        string hiddenNetwork;
        string message;
        string details;

        public override string Title
        {
            get
            {
                return Localization.Translate("Select external network for patient simulator to connect to");
            }
        }
        public ClientNetworkViewModel(IRouter router, IRouterData routerData)
        {
            this.router = router;
            this.routerData = routerData;
        }

        public override void Start(System.Threading.CancellationToken cancellationToken)
        {
            Message = Localization.Translate("Scanning for networks...");
            Log.IsError = false;
            // On a failed scan or an empty result Start returns before SiteItems is touched, so
            // the list keeps what it held and IsReadyForNext is not changed here.
            if (!routerData.SiteSurvey(cancellationToken, router))
            {
                Message = Localization.Translate("Unable to scan for networks on router");
                return;
            }

            if (routerData.Sites.Count == 0)
            {
                Message = Localization.Translate("Unable to find any wireless networks to connect to. Please start this application again.");
                return;
            }

            Message = Localization.Translate("Please select a network to connect to:");

            // Invoke runs the copy on the UI thread and waits for it, because WPF needs a bound
            // ObservableCollection to be changed on the thread that owns it.
            System.Windows.Application.Current.Dispatcher.Invoke( new Action(() =>
            {
                // Clearing first keeps a repeated Start from listing the same networks twice.
                siteItems.Clear();
                foreach (var site in routerData.Sites)
                {
                    siteItems.Add(site);
                }
            })
            );
        }

        public Site Site
        {
            get { return site; }
            set
            {
                if (site == value) return;
                site = value;
                // Next is enabled only while a network is selected.
                IsReadyForNext = site != null;
                NotifyPropertyChanged(() => Site);
            }
        }

        public ObservableCollection<Site> SiteItems
        {
            get { return siteItems; }
        }

        public string HiddenNetwork
        {
            get { return hiddenNetwork; }
            set
            {
                if (hiddenNetwork == value) return;
                hiddenNetwork = value;
                if (!String.IsNullOrEmpty(hiddenNetwork))
                {
                    // Writes the field rather than Site, so the Site setter's equality check and
                    // readiness rule are skipped; the Site notification below tells the view the
                    // selection changed. Any name that is not null or empty counts, for example a
                    // single space.
                    site = Site.CreateDefaultNetwork(hiddenNetwork);
                    IsReadyForNext = true;
                }
                else
                {
                    // Clearing the text drops the selection even when it was picked from the list.
                    site = null;
                    IsReadyForNext = false;
                }
                NotifyPropertyChanged(() => Site);
                NotifyPropertyChanged(() => HiddenNetwork);
            }
        }
        
        public string Message
        {
            get { return message;}
            set
            {
                if (message == value) return;
                message = value;
                NotifyPropertyChanged(() => Message);
            }
        }

        public string Details
        {
            get { return details; }
            set
            {
                if (details == value) return;
                details = value;
                NotifyPropertyChanged(() => Details);
            }
        }

        public override void Stop()
        {
        }
    }
}
