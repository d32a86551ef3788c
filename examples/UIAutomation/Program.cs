// Example (Windows only, UI Automation): starts Notepad, plays a storyboard that writes into its text
// area (a Document to UI Automation), then asks Notepad's window to close through
// ShutdownApplicationStep, as a BizUnit test would.
namespace UIAutomationExample
{
    using System;
    using System.Diagnostics;
    using BizUnit;
    using BizUnit.UIAutomation;
    using BizUnit.UIAutomation.Core;
    using BizUnit.UIAutomation.Core.Actions;

    public class Program
    {
        public static void Main(string[] args)
        {
            Process notepad = Process.Start("notepad.exe");
            notepad.WaitForInputIdle();

            Storyboard storyboard = new Storyboard();
            storyboard.AddAction("/Window//Document", false, TimeSpan.Zero, new SetValueAction { Value = "Written by a UI automation storyboard" });
            storyboard.Play(notepad.MainWindowHandle);
            Console.WriteLine("Storyboard played against Notepad ({0})", notepad.Id);

            // Notepad asks whether to save the text before it closes.
            Context context = new Context();
            context.Add("LogicalProcessId_Notepad", notepad.Id);
            ShutdownApplicationStep shutdown = new ShutdownApplicationStep { LogicalProcessId = "Notepad" };
            shutdown.Validate(context);
            shutdown.Execute(context);
        }
    }
}
