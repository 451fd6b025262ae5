/*
 * These tests drive GladeApp and MyClass against a real SQLite file at MyClass.DatabaseName. Click
 * registers a one-shot timer before constructing GladeApp; when it fires, it clicks every button
 * in the window named Windows1, reads its label text and quits the application. The tests then
 * check the label text, the console output, or the tables SQLite reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gtk;
using Mono.Data.Sqlite;
using NUnit.Framework;

[TestFixture]
public class GladeAppTest
{
	[Test]
	public void ClickReplacesDatabaseWithNewTable()
	{
		// An existing file would make CreateDatabase throw, so a success label here shows the old
		// file was removed first.
		File.WriteAllText(MyClass.DatabaseName, "old");
		string labelText = Click();

		StringAssert.IsMatch(@"^VistaDB database created under Mono in \d+ msec$", labelText);
		List<string> tables = new List<string>();
		List<string> columns = new List<string>();
		using (SqliteConnection connection = new SqliteConnection("Data Source=" + MyClass.DatabaseName))
		{
			connection.Open();
			ReadNames(connection, "SELECT name FROM sqlite_master WHERE type = 'table'", null, tables);
			Assert.AreEqual(1, tables.Count);
			ReadNames(connection, "SELECT name FROM pragma_table_info(@table)", tables[0], columns);
		}
		StringAssert.IsMatch(@"^table\d+$", tables[0]);
		CollectionAssert.AreEqual(new[] { "id", "First Name", "Last Name", "DOB", "options" }, columns);
	}

	static string Click()
	{
		string labelText = null;
		// The callback waits 100 ms so the window exists, and returns false so it runs only once.
		GLib.Timeout.Add(100, delegate {
			foreach (Window window in Window.ListToplevels())
				if (window.Name == "Windows1")
					foreach (Widget widget in ((Container) window.Child).Children)
						if (widget is Button)
							((Button) widget).Click();
						else if (widget is Label)
							labelText = ((Label) widget).Text;
			Application.Quit();
			return false;
		});
		new GladeApp(new string[0]);
		return labelText;
	}

	[Test]
	public void FailedCreationIsNotReportedAsCreated()
	{
		File.Delete(MyClass.DatabaseName);
		// A directory at the database path makes creation fail without the existing-file check.
		Directory.CreateDirectory(MyClass.DatabaseName);
		try
		{
			Assert.AreEqual("VistaDB database not created", Click());
		}
		finally
		{
			Directory.Delete(MyClass.DatabaseName);
		}
	}

	static void ReadNames(SqliteConnection connection, string sql, string table, List<string> names)
	{
		using (SqliteCommand command = connection.CreateCommand())
		{
			command.CommandText = sql;
			// The @table parameter is always added, even for queries that do not use it; the first
			// call passes null.
			command.Parameters.AddWithValue("@table", table);
			using (SqliteDataReader reader = command.ExecuteReader())
				while (reader.Read())
					names.Add(reader.GetString(0));
		}
	}

	[Test]
	public void ExistingFileIsReportedAsEngineError()
	{
		// GetTempFileName creates the file, so the stub's File.Exists check throws.
		string path = Path.GetTempFileName();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			new MyClass().DoWork(path);
		}
		finally
		{
			// The console is restored before the asserts so that failure output is not captured.
			Console.SetOut(console);
			File.Delete(path);
		}
		StringAssert.StartsWith("VistaDB Exception:\n", output.ToString());
		StringAssert.Contains(path, output.ToString());
	}
}
