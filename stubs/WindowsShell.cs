// Stand-in for Windows Script Host (IWshRuntimeLibrary) and the Windows shell (Shell32), COM
// libraries that this machine lacks. A shortcut is a plain file whose first line is its target.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        /// <summary>
        /// Always returns a new shortcut with empty fields in this stub, whereas Windows Script
        /// Host loads an existing shortcut at PathLink.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new IWshShortcut { FullName = PathLink };
        }
    }

    public class IWshShortcut
    {
        public string FullName, TargetPath, WorkingDirectory, Description;

        public void Save()
        {
            File.WriteAllLines(FullName, new[] { TargetPath, WorkingDirectory, Description });
        }
    }
}

namespace Shell32
{
    public interface Shell
    {
        Folder NameSpace(object vDir);
    }

    public class ShellClass : Shell
    {
        public Folder NameSpace(object vDir)
        {
            return new Folder { Path = vDir.ToString() };
        }
    }

    public class Folder
    {
        public string Path;

        public FolderItem ParseName(string bName)
        {
            string file = System.IO.Path.Combine(Path, bName);
            return File.Exists(file) ? new FolderItem { Path = file } : null;
        }
    }

    public class FolderItem
    {
        public string Path;

        public object GetLink
        {
            get { return new ShellLinkObject { Path = File.ReadAllLines(Path)[0] }; }
        }
    }

    public class ShellLinkObject
    {
        public string Path;
    }
}
