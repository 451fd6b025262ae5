using System;
using System.IO;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Diagnostic;

class MyClass
{
	/// <summary>
	/// One generator per instance; two instances created close together may produce the same table
	/// name.
	/// </summary>
	System.Random randomGenerator = new System.Random();
	
	/// <summary>
	/// Constructor for the MyClass.
	/// </summary>
	public MyClass()
	{
	}

	/// <summary>
	/// Our helper strings.
	/// </summary>
	private string vdbException = "VistaDB Exception:\n";
	private string monoException = "Mono Exception:\n";
	
	/// <summary>
	/// This function creates a new table within a VistaDB database.
	/// </summary>
	/// <param name="db">The DDA interface of the opened db, which will
	/// contain the table, created by this function.</param>
	private IVistaDBTable CreateTable(IVistaDBDatabase db)
	{
		//create table
		string tableName = "table" + randomGenerator.Next(1000).ToString();

		System.Collections.ArrayList colNames = new System.Collections.ArrayList();
		System.Collections.ArrayList colTypes = new System.Collections.ArrayList();

		colNames.Add("id");
		colTypes.Add(VistaDBType.Int);

		colNames.Add("First Name");
		colTypes.Add(VistaDBType.NVarChar);

		colNames.Add("Last Name");
		colTypes.Add(VistaDBType.VarChar);

		colNames.Add("DOB");
		colTypes.Add(VistaDBType.DateTime);

		colNames.Add("options");
		colTypes.Add(VistaDBType.BigInt);

		IVistaDBTableSchema schema = db.NewTable(tableName); 
		// The two lists are read by the same index, so each name must be added together with its
		// type.
		for (int i=0,loops=colNames.Count;i<loops;i++)
			schema.AddColumn((string) colNames[i], (VistaDBType) colTypes[i], 100, 1252);

		// The structural modifications to the table are in memory only upto this point.
		// To create the table in the database, call the proper overloaded method of the db instance.
		return db.CreateTable(schema, false, false);
	}

	/// <summary>
	/// This function completes all the work for us, providing that it is called
	/// once the GUI code is up and running.
	/// </summary>
	/// <param name="databaseName">Path of the database file to create.</param>
	/// <returns>True if the database and its table were created.</returns>
	public bool DoWork(string databaseName)
	{
		//wrap the things in try/catch constructs to catch exceptions

		try
		{
			// The database is disposed in the finally below even when table creation throws.
			IVistaDBDatabase db = Dda.CreateDatabase( databaseName, true, null, 1, 1033, false );
			try
			{
				CreateTable(db);
			}
			finally 
			{ 
				((IDisposable)db).Dispose(); 
			}
			return true;
		}
		catch (VistaDBException exVcl)
		{
			// VistaDBException is caught before the general Exception so the VistaDB prefix is
			// printed for it.
			Console.WriteLine(vdbException + exVcl.Message);
		}
		catch (Exception exMono)
		{
			Console.WriteLine(monoException + exMono.Message);
		}
		finally
		{
			// Force the collection of released resources.
			GC.Collect();
		}
		return false;
	}
	
	/// <summary>
	/// Create the database in the current directory.
	/// </summary>
	internal static string DatabaseName = "VistaDBAtMono.vdb3";

	/// <summary>
	/// Opened once when the class is first used and shared by every MyClass instance.
	/// </summary>
	internal static readonly IVistaDBDDA Dda = VistaDB.DDA.VistaDBEngine.Connections.OpenDDA();
}
