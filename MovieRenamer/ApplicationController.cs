using System.Diagnostics;					// Process
using System.Reflection;					// MethodInfo
using log4net;								// ILog
using Microsoft.VisualBasic.ApplicationServices;	// WindowsFormsApplicationBase, StartupEventArgs

namespace MovieRenamer;

/// <summary>
/// Handles single instance of the application.
/// Changed for .NET 8.0 (C#) based on Visual Basic .NET 4.5 code.
/// Event handlers modified to comply with .NET 8.0 (C#).
/// </summary>
public class ApplicationController : WindowsFormsApplicationBase
{
    /// <summary>
    /// Variable shared by application and instances of the application.
    /// </summary>
    // log4net fields.
    private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Reference to the main form of the application.  Used to set the main form
    /// of the subclassed WindowsFormsApplicationBase.
    /// </summary>
    private Form mainForm;

    /// <summary>
    /// Name of form currently being displayed.
    /// </summary>
    private string formName;

    /// <summary>
    /// Goal of this subroutine is to create a new ApplicationController instance
    /// and set the mainForm field with the entry form.
    /// The entry form is this application's "mainForm".
    /// </summary>
    /// <param name="form"></param>
    // Constructor
    public ApplicationController(Form form)
    {
        // Track the main form for bringing back to the front when this and
        // a single instance of this application are running.
        mainForm = form;
        // The name is captured once and used only in log messages.
        formName = form.Name;

        // Use subclassed WindowsFormsApplicationBase to set that this application
        // may have only ONE instance running.
        this.IsSingleInstance = true;

        // Handle use of a single instance of this application.
        this.StartupNextInstance += this_StartupNextInstance;

        // Logged from the constructor, before the application runs.
        LogThis.Debug($"{formName} set to single instance.");
    }

    /// <summary>
    /// If this application is running with only 1 instance, then set that
    /// instance to the top of the stack of z-axis windows.
    /// 
    /// In .NET 8.0 (C#) the underlaying override that processes this event
    /// has changed from ActivateFirstInstance to ActivateMainForm.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    // Event handlers...
    private void this_StartupNextInstance(object? sender, StartupNextInstanceEventArgs e)
    {
        // Indicate a 2nd instance of this application exists.
        e.BringToForeground = true;

        // Bring already running instance of this application to the foreground.
#pragma warning disable CA1416 // Validate platform compatibility
        this.mainForm.ShowInTaskbar = true;

        // Passing through Minimized before Normal makes the final assignment a real state change.
        // A window that was already Normal, or hidden in the tray, is still restored and raised.
        // Show makes a hidden form visible between the two steps.
        this.mainForm.WindowState = FormWindowState.Minimized;
        this.mainForm.Show();
        this.mainForm.WindowState = FormWindowState.Normal;
#pragma warning restore CA1416 // Validate platform compatibility

        LogThis.Debug($"Single instance of the mainform was brought into focus.");
    }

    /// <summary>
    /// Override used to set the main form property of the subclassed 
    /// WindowsFormsApplicationBase instance to the mainForm value determined by
    /// the subclass.  Alternatively, do not override this and always use the one
    /// entry form chosen in Application Properties Dialog.
    /// 
    /// In .NET 8.0 (C#) the underlaying override that processes this event
    /// has changed from MyBase.CreateMainForm to OnCreateMainForm.
    /// </summary>
    protected override void OnCreateMainForm()
    {
        // The base class shows this form when the application runs. By default the application
        // shuts down when this form closes, so it must be the form passed to the constructor.
        MainForm = mainForm;
    }
}
