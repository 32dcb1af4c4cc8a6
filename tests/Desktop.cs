using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shows forms on the X display and sends them real input with xdotool, as a user would.
/// </summary>
static class Desktop
{
    public static Form Show(params Control[] controls)
    {
        Form form = new Form();
        form.Controls.AddRange(controls);
        form.Show();
        form.Activate();
        Pump();
        return form;
    }

    public static void Input(string xdotoolArgs)
    {
        Process.Start("xdotool", xdotoolArgs).WaitForExit();
        Pump();
    }

    public static void Pump()
    {
        for (int i = 0; i < 10; i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// What the host's stand-in writes to standard output while the action runs.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Replace(Environment.NewLine, "\n");
    }
}
