/*
 * Installs or removes SelraLia's Windows Explorer integration, based on the first command-line
 * argument. With "add" it writes three context-menu verbs under HKEY_CLASSES_ROOT and associates
 * three file extensions with SelraLia.exe. With "remove" it deletes those keys again. Every verb
 * and association launches SelraLia.exe from this assembly's own folder, passing a switch and the
 * clicked path. The process then exits without further work.
 */
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Windows;

namespace SelraLia.ContextMenu
{
    /// <summary>
    /// Lógica de interacción para App.xaml
    /// </summary>
    public partial class App : Application
    {
        private const string TOKEN = "{7D97A96E-FF14-4FE8-88DD-23B88D16B95D}";
        /// <summary>
        /// Each MenuName key holds a verb's label and icon, and its "\command" child holds the
        /// command line Explorer runs. "exefile" covers executables only, "*" covers every file
        /// type, and "Directory" covers folders.
        /// </summary>
        private const string ExeFileCommandMenuName = @"exefile\shell\Crear comando en SelraLia...";
        private const string ExeFileCommandCommand = @"exefile\shell\Crear comando en SelraLia...\command";
        private const string ExeFileAliasMenuName = @"*\shell\Crear alias en SelraLia...";
        private const string ExeFileAliasCommand = @"*\shell\Crear alias en SelraLia...\command";
        private const string DirectoryMenuName = @"Directory\shell\Crear alias en SelraLia...";
        private const string DirectoryCommand = @"Directory\shell\Crear alias en SelraLia...\command";

        /// <summary>
        /// Only e.Args[0] is checked, and any extra arguments are ignored. With no argument, or one
        /// other than "add" or "remove", no registry work is done and the process just exits.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0 && e.Args[0] == "add")
            {
                this.addExeFileCommandContextMenu();
                this.addExeFileAliasContextMenu();
                this.addDirectoryContextMenu();
                // Each launcher file type opens SelraLia with its own switch: .rslc commands,
                // .rsla aliases, .rsls searches.
                this.linkRslExtensionsToProgram(".rslc", "--add-commands");
                this.linkRslExtensionsToProgram(".rsla", "--add-alias");
                this.linkRslExtensionsToProgram(".rsls", "--add-searches");
            }
            else if (e.Args.Length > 0 && e.Args[0] == "remove")
            {
                this.removeExeFileCommandContextMenu();
                this.removeExeFileAliasContextMenu();
                this.removeDirectoryContextMenu();
                this.unlinkRslExtensionsToProgram(".rslc");
                this.unlinkRslExtensionsToProgram(".rsla");
                this.unlinkRslExtensionsToProgram(".rsls");
            }

            // Exits as soon as the registry work returns, with exit code 0 whichever branch ran.
            App.Current.Shutdown(0);
        }

        /// <summary>
        /// For an install in C:\Apps, cmd becomes "C:\Apps\SelraLia.exe" --create-command "%1". The
        /// Icon value points at the same executable, so Explorer draws SelraLia's icon beside the
        /// label.
        /// </summary>
        private void addExeFileCommandContextMenu()
        {
            // SelraLia.exe is assumed to sit beside this assembly; the path is built here but its
            // existence is never checked.
            var appFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var appPath = Path.Combine(appFolder, "SelraLia.exe");
            // Explorer replaces %1 with the clicked item's path; the quotes keep the program path
            // and a path with spaces as one argument each.
            var cmd = "\"" + appPath + "\" --create-command \"%1\"";
            RegistryKey menu = null, menuCommand = null;
            try
            {
                // CreateSubKey opens the key if it already exists, so running "add" twice
                // overwrites the values instead of failing.
                menu = Registry.ClassesRoot.CreateSubKey(App.ExeFileCommandMenuName);
                if (menu != null)
                {
                    menu.SetValue("", "Crear comando en SelraLia...");
                }
                menu.SetValue("Icon", appPath);
                menuCommand = Registry.ClassesRoot.CreateSubKey(App.ExeFileCommandCommand);
                if (menuCommand != null)
                {
                    menuCommand.SetValue("", cmd);
                }
            }
            finally
            {
                // Closing in finally releases both handles even when a SetValue call throws
                // partway through.
                menu?.Close();
                menuCommand?.Close();
            }
        }

        /// <summary>
        /// The "command" child is deleted before its parent because DeleteSubKey refuses a key that
        /// still has subkeys. Each key is opened only to test that it exists and is closed before
        /// deletion, so a missing key is skipped rather than raising an exception.
        /// </summary>
        private void removeExeFileCommandContextMenu()
        {
            var menuCommand = Registry.ClassesRoot.OpenSubKey(App.ExeFileCommandCommand);
            if (menuCommand != null)
            {
                menuCommand.Close();
                Registry.ClassesRoot.DeleteSubKey(App.ExeFileCommandCommand);
            }
            var menu = Registry.ClassesRoot.OpenSubKey(App.ExeFileCommandMenuName);
            if (menu != null)
            {
                menu.Close();
                Registry.ClassesRoot.DeleteSubKey(App.ExeFileCommandMenuName);
            }
        }

        /// <summary>
        /// Same shape as the command verb, but registered under "*" so it shows for every file, and
        /// it passes --create-alias instead.
        /// </summary>
        private void addExeFileAliasContextMenu()
        {
            var appFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var appPath = Path.Combine(appFolder, "SelraLia.exe");
            var cmd = "\"" + appPath + "\" --create-alias \"%1\"";
            RegistryKey menu = null, menuCommand = null;
            try
            {
                menu = Registry.ClassesRoot.CreateSubKey(App.ExeFileAliasMenuName);
                if (menu != null)
                {
                    menu.SetValue("", "Crear alias en SelraLia...");
                }
                menu.SetValue("Icon", appPath);
                menuCommand = Registry.ClassesRoot.CreateSubKey(App.ExeFileAliasCommand);
                if (menuCommand != null)
                {
                    menuCommand.SetValue("", cmd);
                }
            }
            finally
            {
                if (menu != null)
                {
                    menu.Close();
                }
                if (menuCommand != null)
                {
                    menuCommand.Close();
                }
            }
        }

        private void removeExeFileAliasContextMenu()
        {
            var menuCommand = Registry.ClassesRoot.OpenSubKey(App.ExeFileAliasCommand);
            if (menuCommand != null)
            {
                menuCommand.Close();
                Registry.ClassesRoot.DeleteSubKey(App.ExeFileAliasCommand);
            }
            var menu = Registry.ClassesRoot.OpenSubKey(App.ExeFileAliasMenuName);
            if (menu != null)
            {
                menu.Close();
                Registry.ClassesRoot.DeleteSubKey(App.ExeFileAliasMenuName);
            }
        }

        /// <summary>
        /// The folder variant uses the same --create-alias switch as the file variant, so SelraLia
        /// gets file and folder paths through one switch.
        /// </summary>
        private void addDirectoryContextMenu()
        {
            var appFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var appPath = Path.Combine(appFolder, "SelraLia.exe");
            var cmd = "\"" + appPath + "\" --create-alias \"%1\"";
            RegistryKey menu = null, menuCommand = null;
            try
            {
                menu = Registry.ClassesRoot.CreateSubKey(App.DirectoryMenuName);
                if (menu != null)
                {
                    menu.SetValue("", "Crear alias en SelraLia...");
                }
                menu.SetValue("Icon", appPath);
                menuCommand = Registry.ClassesRoot.CreateSubKey(App.DirectoryCommand);
                if (menuCommand != null)
                {
                    menuCommand.SetValue("", cmd);
                }
            }
            finally
            {
                if (menu != null)
                {
                    menu.Close();
                }
                if (menuCommand != null)
                {
                    menuCommand.Close();
                }
            }
        }

        /// <summary>
        /// Deletes child before parent, in the same order and for the same reason as the other
        /// removal methods.
        /// </summary>
        private void removeDirectoryContextMenu()
        {
            var menuCommand = Registry.ClassesRoot.OpenSubKey(App.DirectoryCommand);
            if (menuCommand != null)
            {
                menuCommand.Close();
                Registry.ClassesRoot.DeleteSubKey(App.DirectoryCommand);
            }
            var menu = Registry.ClassesRoot.OpenSubKey(App.DirectoryMenuName);
            if (menu != null)
            {
                menu.Close();
                Registry.ClassesRoot.DeleteSubKey(App.DirectoryMenuName);
            }
        }

        /// <summary>
        /// Writes the extension's type name, a DefaultIcon, and a shell\open\command under the
        /// extension key itself. For example, ".rsla" with "--add-alias" gets the open command
        /// "...\SelraLia.exe" --add-alias "%1".
        /// </summary>
        private void linkRslExtensionsToProgram(string extension, string args)
        {
            var appFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var appPath = Path.Combine(appFolder, "SelraLia.exe");
            RegistryKey ext = null, icon = null, shell = null, open = null, command = null;
            try
            {
                // All three extensions get the same default value text, but each keeps its own
                // DefaultIcon and shell subtree beneath its own key.
                ext = Registry.ClassesRoot.CreateSubKey(extension);
                if (ext != null)
                {
                    ext.SetValue("", "Program SelraLia");
                }
                icon = ext.CreateSubKey("DefaultIcon");
                if (icon != null)
                {
                    // ",0" picks the first icon resource inside SelraLia.exe.
                    icon.SetValue("", appPath + ",0");
                }
                shell = ext.CreateSubKey("shell");
                if (shell != null)
                {
                    // Each nested key is created only when its parent handle is non-null, so a
                    // failed level skips everything beneath it.
                    open = shell.CreateSubKey("open");
                    if (open != null)
                    {
                        command = open.CreateSubKey("command");
                        if (command != null)
                        {
                            command.SetValue("", "\"" + appPath + "\" " + args + " \"%1\"");
                        }
                    }
                }
            }
            finally
            {
                // Closes whichever of the five handles were actually opened; the null-conditional
                // calls skip keys that were never created.
                ext?.Close();
                icon?.Close();
                shell?.Close();
                open?.Close();
                command?.Close();
            }
        }

        private void unlinkRslExtensionsToProgram(string extension)
        {
            // Removes the extension key together with its DefaultIcon and shell subkeys in one
            // call. The false argument ignores a missing key instead of throwing, so "remove" can
            // run twice or before any "add".
            Registry.ClassesRoot.DeleteSubKeyTree(extension, false);
        }
    }
}
