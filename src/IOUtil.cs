/*
 * Thin wrappers over System.IO for checking, creating, deleting and emptying directories and
 * files, plus a path joiner. Each check-then-act helper tests existence first, so it does nothing
 * when the path is already in the wanted state. The helpers share no state and can be called in
 * any order. Combine builds its result in a pooled FastString buffer and always separates parts
 * with a forward slash.
 */
using System.IO;

public static class IOUtil
{
    /// <summary>
    /// Checks whether a directory exists.
    /// </summary>
    /// <param name="dirFullPath">The full path of the directory.</param>
    public static bool IsDirExist(string dirFullPath)
    {
        return Directory.Exists(dirFullPath);
    }

    /// <summary>
    /// Creates the specified directory if it does not exist.
    /// </summary>
    /// <param name="dirFullPath">The full path of the directory to create.</param>
    public static string CreateDirIfNotExists(string dirFullPath)
    {
        // Directory.CreateDirectory also creates any missing parent folders. The path is returned
        // unchanged so the call can be used inline.
        if (!Directory.Exists(dirFullPath))
        {
            Directory.CreateDirectory(dirFullPath);
        }

        return dirFullPath;
    }

    /// <summary>
    /// Deletes the specified directory if it exists.
    /// </summary>
    /// <param name="dirFullPath">The full path of the directory to delete.</param>
    public static void DeleteDirIfExists(string dirFullPath)
    {
        if (Directory.Exists(dirFullPath))
        {
            // The true flag deletes contents recursively; without it a non-empty directory throws
            // IOException.
            Directory.Delete(dirFullPath, true);
        }
    }

    /// <summary>
    /// Deletes the specified directory recursively if it exists, then recreates it.
    /// </summary>
    /// <param name="dirFullPath">The full path of the directory.</param>
    public static void EmptyDirIfExists(string dirFullPath)
    {
        if (Directory.Exists(dirFullPath))
        {
            Directory.Delete(dirFullPath, true);
        }

        // This runs whether or not the directory existed, so afterwards it always exists and is
        // empty.
        Directory.CreateDirectory(dirFullPath);
    }

    /// <summary>
    /// Creates the specified directory if it does not exist.
    /// </summary>
    /// <param name="dirFullPath">The full path of the directory to create.</param>
    public static void MakeDirectoryExist(string dirFullPath)
    {
        if (!Directory.Exists(dirFullPath))
        {
            Directory.CreateDirectory(dirFullPath);
        }
    }

    /// <summary>
    /// Checks whether a file exists.
    /// </summary>
    /// <param name="fileFullPath">The full path of the file.</param>
    public static bool IsExistsFile(string fileFullPath)
    {
        return File.Exists(fileFullPath);
    }

    /// <summary>
    /// Creates the specified file if it does not exist.
    /// </summary>
    /// <param name="fileFullPath">The full path of the file to create.</param>
    /// <returns>True if file already existed; otherwise false.</returns>
    public static bool CreateFileIfNotExists(string fileFullPath)
    {
        if (!File.Exists(fileFullPath))
        {
            // File.Create returns an open FileStream, and disposing it at once releases the handle
            // so the file can be opened again. The return value reports prior existence: false
            // means the file was just created.
            File.Create(fileFullPath).Dispose();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Deletes a file if it exists.
    /// </summary>
    /// <param name="fileFullPath">The full path of the file to delete.</param>
    /// <returns>True if the file is successfully deleted; otherwise false.</returns>
    public static bool DeleteFileIfExists(string fileFullPath)
    {
        if (File.Exists(fileFullPath))
        {
            File.Delete(fileFullPath);
            return true;
        }

        return false;
    }

    public static string Combine(params string[] paths)
    {
        // Parts are joined as given with '/' and nothing is trimmed: ("Assets", "Data", "a.json")
        // gives "Assets/Data/a.json", and an empty array gives an empty string.
        FastString stringBuilder = FastStringCache.Acquire(256);
        int length = paths.Length;
        for (int i = 0; i < length; i++)
        {
            if (i == 0)
            {
                stringBuilder.Append(paths[i]);
            }
            else
            {
                stringBuilder.Append("/").Append(paths[i]);
            }
        }

        return FastStringCache.GetStringAndRelease(stringBuilder);
    }
}
