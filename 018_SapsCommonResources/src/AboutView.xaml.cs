/*
 * Shows a modal About dialog whose contents come from an internal view model set as the
 * DataContext. ShowWindow builds both objects, copies any non-null optional link and hidden texts
 * into the model, and wires the model's RequestClose event to closing the window before ShowDialog
 * blocks. Program name, version, description and build date are read from AssemblyInfo, so
 * AssemblyInfo.Initialize must have run first or those getters throw. Escape, a click on a text
 * block and a drag on the window background are handled in code-behind, while the legal link and
 * close actions go through commands on the model.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

namespace SapsCommonResources
{
  /// <summary>
  /// Interaction logic for AboutView.xaml
  /// </summary>
  public partial class AboutView : Window
  {
    public AboutView()
    {
      InitializeComponent();   
   
    }

    /// <summary>
    /// A null argument leaves the model's own value, which is null for all three; with no legalLink
    /// the link stays collapsed, and with either hidden value missing the click message is never
    /// shown.
    /// </summary>
    public static void ShowWindow( string legalLink = null, string hiddenTitle = null, string hiddenText = null)
    {
      AboutView about = new AboutView();
      AboutViewModel viewModel = new AboutViewModel();
      about.DataContext = viewModel;

      if(legalLink != null ) viewModel.LegalLink = legalLink; 
      if(hiddenTitle != null) viewModel.HiddenTitle = hiddenTitle; 
      if(hiddenText != null ) viewModel.HiddenText = hiddenText;


      // Closing goes through the model's event, so RequestCloseCommand, from the Escape key or a
      // binding, ends the modal ShowDialog below.
      viewModel.RequestClose += delegate { about.Close(); };
      about.ShowDialog();
    }
  
    void StartDragMove(object sender, MouseButtonEventArgs e)
    {
      IInputElement inputTarget = e.MouseDevice.Target;
      // Dragging starts only when the press lands on one of these plain layout or text elements,
      // so presses on buttons and other controls keep their own behavior.
      if (inputTarget is Border || inputTarget is Grid || inputTarget is TextBlock) 
      {
        this.DragMove();
      }
    }

    private void TextBlock_PreviewMouseDown( object sender, MouseButtonEventArgs e ) 
    {
      AboutViewModel model = this.DataContext as AboutViewModel;
      // The message box appears only when both the hidden title and the hidden text were supplied
      // to ShowWindow.
      if ( model.HiddenText != null &&  model.HiddenTitle != null )
      {
	    MessageBox.Show( model.HiddenText, model.HiddenTitle );
      }
    }


    protected override void OnPreviewKeyDown( System.Windows.Input.KeyEventArgs e )
    {
      if ( e.Key == System.Windows.Input.Key.Escape )
      {
        AboutViewModel model = this.DataContext as AboutViewModel;
        // Escape takes the same path as the close command: the model raises RequestClose and the
        // handler attached in ShowWindow closes the window.
        model.RequestCloseCommand.Execute( null );
      }

      base.OnPreviewKeyDown( e );
    }
  }
  internal class AboutViewModel : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged( string propertyName )
    {
      if ( this.PropertyChanged != null )
        this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
    }

    private String legalLink;
    private String hiddenTitle;
    private String hiddenText;

    public string WindowTitle
    {
      get
      {
        return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName);
      }
    }

    public AboutViewModel()
    {
    }

    /// <summary>
    /// Collapsed for a null or empty link, so a dialog opened without legalLink hides it.
    /// </summary>
    public Visibility IsLegalLinkVisible
    {
      get
      {
        if (!String.IsNullOrEmpty(legalLink))
        {
          return Visibility.Visible;
        }
        else
        {
          return Visibility.Collapsed;
        }
      }
    }

    public string LegalLink
    {
      get
      {
        return legalLink;
      }

      set 
      {
        // Assigning an equal value raises no notification; a new LegalLink also re-notifies
        // IsLegalLinkVisible, because that property is computed from it.
        if (legalLink == value)
          return;
        legalLink = value;
        NotifyPropertyChanged("LegalLink");
        NotifyPropertyChanged("IsLegalLinkVisible");
      }
    }


    public string HiddenTitle
    {
      get
      {
        return hiddenTitle;
      }

      set 
      {
        if (hiddenTitle == value)
          return;
        hiddenTitle = value;
        NotifyPropertyChanged("HiddenTitle");
        NotifyPropertyChanged("IsHiddenTitleVisible");
      }
    }
    public string HiddenText
    {
      get
      {
        return hiddenText;
      }

      set 
      {
        if (hiddenText == value)
          return;
        hiddenText = value;
        NotifyPropertyChanged("HiddenText");
        NotifyPropertyChanged("IsHiddenTextVisible");
      }
    }

    public string Title
    {
      get
      {
        return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName);
      }
    }

    public string ProgramName
    {
      get
      {
        return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName);
      }
    }

    public string Version
    {
      get
      {
        return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.Version);
      }
    }

    public string Description
    {
      get
      {
        // The assembly description attribute is passed through gettextTranslate, so it follows the
        // thread's current UI culture.
        return Translator.gettextTranslate( AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.Description));
      }
    }

    public string Copyright
    {
      get
      {
        return GUITranslations.CopyrightNotice;
      }
    }

    public string BuildDate
    {
      get
      {
        return AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.BuildDate);
      }
    }
    public event System.Action RequestClose;

    public ICommand RequestCloseCommand
    {
      get
      {
        return new DelegateCommand(o =>
        {
          if (this.RequestClose != null)
            this.RequestClose();
        });
      }
    }

    private void OpenLegalLink()
    {
      if (LegalLink != null)
      {
          // Inserts the two-letter locale before every ".html" in the link, e.g. "legal.html" with
          // Locale "de" becomes "legal.de.html"; if starting that file throws, the catch opens the
          // link as given.
          string HtmlFile = LegalLink.Replace(".html", "." + Translator.Locale + ".html");

          try
          {
              System.Diagnostics.Process.Start(HtmlFile);
          }
          catch
          {
              System.Diagnostics.Process.Start(LegalLink);
          }
      }
    }

    public ICommand LegalLinkCommand
    {
      get
      {
        return new DelegateCommand(o =>
        {
          OpenLegalLink();
        });
      }
    }

    /// <summary>
    /// A minimal ICommand that runs the supplied action with the command parameter; CanExecute is
    /// always true.
    /// </summary>
    private class DelegateCommand : ICommand
    {
      private Action<object> executeAction;

      public event EventHandler CanExecuteChanged;

      public DelegateCommand(Action<object> executeAction)
      {
        this.executeAction = executeAction;  
      }

      public bool CanExecute(object parameter)
      {
        return true;
      }

      public void Execute(object parameter)
      {
        executeAction(parameter);  
      }
    }
  }
}
