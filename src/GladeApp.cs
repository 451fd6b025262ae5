/*
 * Loads a Glade window and, on each button click, deletes any old database file, times a fresh
 * creation through MyClass.DoWork, and reports the result.
 */
using System;
using Gtk;
using Glade;
using System.IO;

public class GladeApp
{
	[Widget] Button button1 = null;
    [Widget] Label label1 = null;

	public GladeApp(string[] args)
	{
		Application.Init ();

		Glade.XML gxml = new Glade.XML (null, "gui.glade", "Windows1", null);
		// Fills the [Widget] fields from the loaded window, so button1 is set before its handler
		// is attached.
		gxml.Autoconnect (this);

		button1.Clicked += new EventHandler (OnPressButtonEvent);
       
        // Blocks in the GTK main loop until the application quits.
        Application.Run ();
	}
	
	public static void Main (string[] args)
	{
		new GladeApp (args);
	}

	public void OnPressButtonEvent (object o, EventArgs e)
	{
        if (File.Exists(MyClass.DatabaseName))
        {
            File.Delete(MyClass.DatabaseName);
        }

        MyClass mc = new MyClass();
        int msec;
        string infoText;
        //
        // VistaDBAtMono.vdb3
        //
        DateTime t = DateTime.Now;
        bool created = mc.DoWork(MyClass.DatabaseName);
        msec = (int)(DateTime.Now - t).TotalMilliseconds;
        // With the #-only format, a time of 0 msec prints no digits.
        infoText = string.Format("VistaDB database created under Mono in {0:#} msec", msec);
        if (!created)
            infoText = "VistaDB database not created";
		Console.WriteLine(infoText);
        if (label1 != null)
            label1.Text = infoText;
	}
}
