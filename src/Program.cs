/*
 * Registers or removes a named server's connection settings under the local machine registry
 * through an interactive console dialog. Main makes sure the parent key exists and reads a server
 * name. It then either deletes that server's subkey tree on confirmation, or asks for the database
 * name, database server and file server, showing the stored values as defaults. The answers are
 * written back as string values under the server's subkey, and any exception is printed before
 * waiting for a key.
 */
using System;
using Microsoft.Win32;

namespace RegServer
{
    /// <summary>
    /// Utility program to Register NordeLor Server on a workstation
    /// </summary> 
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // Opening for write under HKLM usually needs administrator rights, and a refusal
                // surfaces as an exception handled below.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\NordeLor Financial Solution\Servers", true);
                if (regKey == null)
                    regKey = Registry.LocalMachine.CreateSubKey(@"Software\NordeLor Financial Solution\Servers", true);

                Console.WriteLine(string.Format("\nWelcome to Server Registration for NordeLor ERP, on {0:d} at {1:t}!", DateTime.Today, DateTime.Now));
                Console.Write("\nServer name ?  ");
                RegistryKey server;
                string serverName, dbname, dbServer, fileServer, newData;

                serverName = Console.ReadLine();
                //Server does not exist, so add it by creating subkey with the specified name
                server = regKey.OpenSubKey(serverName);
                if (server == null)
                    server = regKey.CreateSubKey(serverName);
                else
                {
                    //Server does exist, so ask if the key can be deleted?
                    Console.Write("\nServer ("+serverName+ ") setting already exists,\n do you want to delete it (Type 'Yes' or press Enter) ?  ");
                    string ch = Console.ReadLine();
                    // Only the exact text "Yes" deletes; any other answer, including an empty
                    // line, goes on to edit the existing values.
                    if (ch == "Yes")
                    {
                        regKey.DeleteSubKeyTree(serverName);
                        Console.Write("\nServer Registration deleted successfully...");
                        // ReadKey(true) waits for a key without echoing it, so the console stays
                        // open to show the result.
                        Console.ReadKey(true);
                        return;
                    }
                }

                // A read-only handle is enough here because the writes below go through
                // Registry.SetValue with the key's full name.
                dbname = (string)server.GetValue("DB", "");
                Console.Write("\nDatabase ("+dbname + "), need to change ?  ");
                newData = Console.ReadLine();
                // An empty answer keeps the current value.
                if (newData != "")
                    dbname = newData;
                //Get all properties from user
                dbServer = (string)server.GetValue("DBServer", "");
                Console.Write("\nDatabase Server address (" + dbServer + "), need to change ?  ");
                newData = Console.ReadLine();
                if (newData != "")
                    dbServer = newData;
                fileServer = (string)server.GetValue("FileServer", "");
                if (fileServer=="")
                    fileServer = "ftp://"+ dbServer+ "/";
                Console.Write("\nFile Server address (" + fileServer + "), need to change ?  ");
                newData = Console.ReadLine();
                if (newData != "")
                    fileServer = newData;

                //Set all registry values
                Registry.SetValue(server.Name, "DB", dbname);
                Registry.SetValue(server.Name, "DBServer", dbServer);
                Registry.SetValue(server.Name, "FileServer", fileServer);

                Console.Write("\nServer (" + serverName + ") Registered successfully...");
                Console.ReadKey(true);
            }
            catch (Exception ex)
            {
                Console.Write("\nError : \n" + ex.ToString() + "...");
                Console.ReadKey(true);
            }
        }
    }
}
