using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Threading;
using NETCommon.Properties;

namespace NETCommon.Shell
{
	/// <summary>
	///  class that create unique file name 
	///  class suports comman tmp utilities
	/// </summary>
	public class FileName
	{
		/// <summary>
		/// Max number of interations for searching unique file name
		/// </summary>
		public const int MaxIterations = 10000;

		/// <summary>
		/// UNC path level, used for WNetGetUniversalNameW
		/// return UNC computer name and path
		/// </summary>
		private const int UNIVERSAL_NAME_INFO_LEVEL = 1;

		/// <summary>
		/// UNC path level, used for WNetGetUniversalNameW
		/// return UNC remain path
		/// </summary>
		private const int REMOTE_NAME_INFO_LEVEL = 2;

		/// <summary>
		/// Win32Error const - buffer is too small
		/// </summary>
		private const int ERROR_MORE_DATA = 234;

		/// <summary>
		/// Win32Error const - No error occured
		/// </summary>
		private const int NOERROR = 0;

		/// <summary>
		/// Return all available bytes after converting to UNC path
		/// </summary>
		private const uint MAX_PREFERRED_LENGTH = 4294967295;

		/// <summary>
		/// Returned when no Error occured
		/// </summary>
		private const int NERR_Success = 0;

		/// <summary>
		/// Retrieves the universal resource identifier path of a network path
		/// </summary>
		/// <param name="lpLocalPath">local folder</param>
		/// <param name="dwInfoLevel">the returned path is extracted to a REMOTE_NAME_INFO structure</param>
		/// <param name="lpBuffer">buffer</param>
		/// <param name="lpBufferSize">buffer size</param>
		/// <returns>ResultCode</returns>        
		[DllImport ("mpr.dll", CharSet = CharSet.Unicode)]
		private static extern int WNetGetUniversalNameW (
			string lpLocalPath,
			int dwInfoLevel,
			IntPtr lpBuffer,
			ref int lpBufferSize);

		/// <summary>
		/// Frees system’s resources when the buffer allocated to store 
		/// information is no longer required by a function
		/// </summary>
		/// <param name="Buffer">Buffer</param>
		/// <returns></returns>
		[DllImport ("Netapi32.dll", SetLastError = true)]
		private static extern int NetApiBufferFree(IntPtr Buffer);

		/// <summary>
		/// Provides Computer name and path in a SHARE_INFO_2 structure
		/// </summary>
		/// <param name="ServerName">Computer name</param>
		/// <param name="level">structure returned is a SHARE_INFO_2</param>
		/// <param name="bufPtr">buffer</param>
		/// <param name="prefmaxlen">buffer size</param>
		/// <param name="entriesread">entries read</param>
		/// <param name="totalentries">total entries</param>
		/// <param name="resume_handle">resume handle</param>
		/// <returns>Result code</returns>
		[DllImport ("Netapi32.dll", CharSet = CharSet.Unicode)]
		private static extern int NetShareEnum (
			string ServerName,
			int level,
			ref IntPtr bufPtr,
			uint prefmaxlen,
			ref int entriesread,
			ref int totalentries,
			ref int resume_handle);


		/// <summary>
		/// Remote_Name_Info struct is used by WNetGetUniversalNameW 
		/// </summary>
		private struct REMOTE_NAME_INFO
		{
			public IntPtr lpUniversalName;
			public IntPtr lpConnectionName;
			public IntPtr remainingPath;
		}


		/// <summary>
		/// SHARE_INFO_2 Used by NetShareEnum
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct SHARE_INFO_2 
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			public string shi2_netname;
			[MarshalAs(UnmanagedType.U4)]
			public int shi2_type;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string shi2_remark;
			[MarshalAs(UnmanagedType.U4)]
			public int shi2_permissions;
			[MarshalAs(UnmanagedType.U4)]
			public int shi2_max_uses;
			[MarshalAs(UnmanagedType.U4)]
			public int shi2_current_uses;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string shi2_path;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string shi2_passwd;
		}


		/// <summary>
		/// Replace the not allowed charcters in file name with the replaceWith character
		/// </summary>
		/// <param name="fileName">file name</param>
		/// <param name="replaceWith">character\string to replace</param>
		/// <param name="isFile">true in case of file name</param>
		/// <returns></returns>
		public static string ReplaceNotAllowed(string fileName,string replaceWith, bool isFile)
		{
			string clean = fileName;

			char[] chars;

			if (isFile)
			{
				chars = Path.GetInvalidFileNameChars();
			}
			else
			{
				chars = Path.GetInvalidPathChars();
			}

			foreach(char c in chars)
			{
				clean = clean.Replace(c.ToString(), replaceWith);
			}

			return clean;
		}

		/// <summary>
		/// Get or sets the temp folder name of the application
		/// </summary>
		public static string TmpFolderName
		{
			get { return tmpFolderName;}
			set {tmpFolderName = value;}
		}

		/// <summary>
		/// Get or sets the tmp file prefix 
		/// </summary>
		public static string TmpPrefix
		{
			get{ return tmpPrefix;}
			set { tmpPrefix = value;}
		}

		/// <summary>
		/// Temp folder name
		/// </summary>
		private static string tmpFolderName = "nc";

		/// <summary>
		/// Temp file prefix
		/// </summary>
		private static string tmpPrefix = "nc";
		
		/// <summary>
		/// Counter for the tmp files
		/// </summary>
		public static long tmpCounter = 0;

		/// <summary>
		/// Increase the counter
		/// </summary>
		/// <returns>new counter value</returns>
		public static long IncCounter()
		{
			return Interlocked.Increment(ref tmpCounter);
		}

		/// <summary>
		/// get the prefix and call for IncCounter
		/// </summary>
		/// <returns>Prefix+Counter</returns>
		public static string PrefixCounter()
		{
			return String.Format("{0}{1}",tmpPrefix,IncCounter() );
		}
		
		/// <summary>
		/// Get the full path to tmp file. Create the folder if not exists
		/// </summary>
		/// <param name="ext">Extension of the tmp file</param>
		/// <returns>full path to the file</returns>
		public static string GetTempFile(string ext)
		{
			string tmpFolder = Path.GetTempPath();
			tmpFolder = Path.Combine(tmpFolder,TmpFolderName);

			if(!Directory.Exists(tmpFolder))
			{
				Directory.CreateDirectory(tmpFolder);
			}

			DateTime dt = DateTime.Now;

			string file = dt.ToString("yyyyMMddHHmmss",CultureInfo.InvariantCulture) +
				dt.Millisecond.ToString() + "_" +
				PrefixCounter() + "." + ext.Trim(new char[] {'.'});

			tmpFolder = Path.Combine(tmpFolder,file);

			return tmpFolder;
		}

		/// <summary>
		/// Safe delete files. Try to delete ignore error
		/// </summary>
		/// <param name="files"></param>
		public static void SafeDeleteFiles(string[] files)
		{
			foreach (string file in files)
			{
				SafeDeleteFile(file);
			}
		}

		/// <summary>
		/// Max attempts to erase a file if it is busy
		/// </summary>
		private static int maxDeleteTries = 1;
		/// <summary>
		/// Max attempts to erase a file if it is busy
		/// </summary>
		public static int MaxDeleteTries
		{
			get{ return maxDeleteTries;}
			set{ maxDeleteTries = value;}
		}
		
		
		/// <summary>
		/// Safe delete file. Try to delete without throw error
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns>true success</returns>
		public static bool SafeDeleteFile(string filePath)
		{
			try
			{
				if(string.IsNullOrEmpty(filePath) ) 
				{
					return false;
				}

				if(!File.Exists(filePath) )
				{
					return false;
				}

				int i = MaxDeleteTries;

				while(i > 0)
				{
					try
					{
						File.Delete(filePath);
						return true;
					}
					catch 
					{
						Thread.Sleep(1000);
					}
					
					i--;
				}

				return false;

			}
			catch
			{
				return false;
			}
			
		}

		/// <summary>
		/// Move the file from one location to another
		/// </summary>
		/// <param name="src">source file</param>
		/// <param name="dst">destination file</param>
		/// <returns></returns>
		public static bool SafeMoveFile(string src, string dst)
		{
			try
			{
				if(!SafeFileExists(src))
				{
					return false;
				}

				if(!SafeCopyFile(src,dst,true) )
				{
					return false;
				}

				return SafeDeleteFile(src);
			}
			catch
			{
				return false;
			}			
		}

		/// <summary>
		/// Launch a file by shell api
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static bool SafeLaunchFile(string filePath)
		{
			try
			{
				if(!SafeFileExists(filePath) )
				{
					return false;
				}

				using(Process p = Process.Start(filePath) )
				{}

				return true;

			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// try to delete folder\ ignore errors. 
		/// </summary>
		/// <param name="folder">folder to delete</param>
		/// <param name="recursive">recursive delete</param>
		/// <returns>true if success; false if failed</returns>
		public static bool SafeDeleteFolder(string folder,bool recursive)
		{
			if(string.IsNullOrEmpty(folder) )
			{
				return false;
			}

			try
			{
				if(!Directory.Exists(folder) )
				{
					return false;
				}

				Directory.Delete(folder,recursive);

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Clear folder.
		/// </summary>
		/// <param name="folder"></param>
		/// <returns></returns>
		public static bool SafeClearFolder(string folder)
		{
			try
			{
				if(string.IsNullOrEmpty(folder) )
				{
					return false;
				}

				if(!Directory.Exists(folder) )
				{
					return false;
				}

				string[] files = Directory.GetFiles(folder);

				foreach(string file in files)
				{
					SafeDeleteFile(file);
				}

				return true;

			}
			catch
			{
				return false;
			}

		}

		/// <summary>
		/// Copy file. Ignore errors
		/// </summary>
		/// <param name="srcFile">source file</param>
		/// <param name="dstFile">destination file</param>
		/// <param name="overwrite">true if to overwite existing file</param>
		/// <returns></returns>
		public static bool SafeCopyFile(string srcFile,string dstFile,bool overwrite)
		{
			try
			{
				File.Copy(srcFile,dstFile,overwrite );
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static void VerySafeCopyFileThrowOnError(string src, string dst)
		{
			string errorMessage;
			if (!VerySafeCopyFile(src, dst, out errorMessage))
			{
				throw new Exception(errorMessage);
			}
		}

		public static bool VerySafeCopyFile(string src, string dst, out string errorMessage)
		{
			Exception copyException = null;
			errorMessage = "";
			try
			{
				if (!SafeFileExists(src))
				{
					throw new Exception("The source file does not exists");
				}
				
				if (SafeGetFileSize(src) == 0)
				{
					throw new Exception("The source file does not exists or its length is 0 byte");
				}
					
				File.Copy(src,dst,true );
				// in my test it is not throw exception in case of insufficient free space on the destination drive. But the destination file size is 0 byte.
				if (SafeGetFileSize(dst) == 0)
				{
					throw new Exception("The file was not copied or the destination file length is 0 byte");
				}
				// Just in case 
				if (SafeGetFileSize(src) != SafeGetFileSize(dst))
				{
					throw new Exception("Not all data was copied to the destination file");
				}
				
			}
			catch (UnauthorizedAccessException ex)
			{
				copyException = ex;
			}
			catch (IOException ex)
			{
				copyException = ex;				
			}
			catch (Exception ex)
			{
				copyException = ex;
			}
			
			if (copyException != null)
			{
				errorMessage = Utils.GetExceptionMessage(copyException);
			}

			return (copyException == null);
		}

		public static bool SafeRenameFile(string srcFile, string dstFile)
		{
			try
			{
				File.Move(srcFile,dstFile);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		///  throw error safe file exists
		/// </summary>
		/// <param name="filePath">file to check</param>
		/// <returns>true if exists</returns>
		public static bool SafeFileExists(string filePath)
		{
			if(string.IsNullOrEmpty(filePath) )
			{
				return false;
			}

			try
			{
				return File.Exists(filePath);
			}
			catch
			{
				return false ;
			}
		}

		/// <summary>
		///  throw error safe folder exists
		/// </summary>
		/// <param name="folderPath"></param>
		/// <returns></returns>
		public static bool SafeFolderExists(string folderPath)
		{
			if(string.IsNullOrEmpty(folderPath) )
			{
				return false;
			}

			try
			{
				return Directory.Exists(folderPath);
			}
			catch
			{
				return false ;
			}
		}

		/// <summary>
		/// create folder. Ingore error when fails
		/// </summary>
		/// <param name="folder">dir to create</param>
		/// <returns>true success; false failed. </returns>
		public static bool SafeCreateFolder(string folder)
		{
			if(string.IsNullOrEmpty(folder) )
			{
				return false;
			}

			try
			{
				if(!SafeFolderExists(folder))
				{
					Directory.CreateDirectory(folder);
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Return file size
		/// </summary>
		/// <param name="filePath">path to file</param>
		/// <returns>0 if the file doesn't exists else the size of the file</returns>
		public static long SafeGetFileSize(string filePath)
		{
			try
			{
				if(string.IsNullOrEmpty(filePath) )
				{
					return 0;
				}
					
				if(!File.Exists(filePath) )
				{
					return 0;
				}

				FileInfo fi = new FileInfo(filePath);

				return fi.Length;

			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Change the folder of the file
		/// </summary>
		/// <param name="file">file to change</param>
		/// <param name="newFolder">new folder</param>
		/// <returns></returns>
		public static string ChangeFolderOfFile(string file, string newFolder)
		{
			string path = Path.Combine(newFolder,Path.GetFileName(file) );
			return path;
		}

		public static bool IsFileExistsInAnotherFolder(string fileNameOrPath, string anotherFolder)
		{
			string fileName = "";
			if (fileNameOrPath.IndexOf(Path.DirectorySeparatorChar) >= 0)
			{
				fileName = ChangeFolderOfFile(fileNameOrPath, anotherFolder);
			}
			else
			{
				fileName = Path.Combine(anotherFolder, fileNameOrPath);
			}

			try
			{
				return File.Exists(fileName);
			}
			catch
			{
				return false;
			}
		}

	    /// <summary>
		/// Ensure that the file has unique name
		/// </summary>
		/// <param name="fileName">File path</param>
		/// <param name="maxIterations">Max iterations to find unique name</param>
		/// <returns>Full path to the file with unique name</returns>
		public static string GetUniquePath(string fileName,int maxIterations)
		{
			try
			{
				if(!File.Exists(fileName) )
				{
					return fileName;
				}
			
				string tmpPath = Path.GetDirectoryName(fileName);
				string tmpFileName = Path.GetFileNameWithoutExtension(fileName);
				string tmpExt = Path.GetExtension(fileName);

				int attempt;

				for(attempt = 1;attempt < maxIterations; attempt++)
				{
					string path = string.Format("{0} ({1}){2}",tmpFileName,attempt,tmpExt);
					string full = Path.Combine(tmpPath, path);
					if(!File.Exists(full) )
					{
						return full;
					}
				}

				throw new FileNameException(Resources.strErrUniquePath);
			}
			catch(FileNameException fne)
			{
				throw fne;
			}
			catch(Exception ex)
			{
				throw new FileNameException(Resources.strErrUniquePath,ex);
			}
		}

		/// <summary>
		/// Get unique file path
		/// </summary>
		/// <param name="fileName">File path</param>
		/// <returns>Full path to the file with unique name</returns>
		public static string GetUniquePath(string fileName)
		{
			return GetUniquePath(fileName,MaxIterations);
		}

		/// <summary>
		/// Returns the UNC path for mapped folder
		/// </summary>
		/// <param name="path">path of the local drive of the mapped folder</param>
		/// <returns>UNC path</returns>
		public static string GetUNCPath(string path)
		{
			return GetUNCPath(path,false);
		}

		/// <summary>
		/// Returns the UNC path for mapped folder
		/// </summary>
		/// <param name="path">path of the local drive of the mapped folder</param>
		/// <returns>UNC path</returns>
		public static string GetUNCPath(string path, bool throwOnError)
		{
			try
			{
				//ensure that source path is "rooted" to a drive letter. This is a limitation of the method
				//(when uri is constructed "path" can just be "C").
				path=path.TrimEnd('\\')+"\\";
			
				System.Uri uri=new System.Uri(path);
				if(uri.IsUnc)return path;//already an UNC path

				//find the drive. we can't use Uri to parse it, because it might be a drive letter path (C:\)
				//or a UNC path (\\COMPUTER\C$\). To retrieve the UNC path we have to resolve a UNC of the local
				//path non-UNC path..
				string drive="";
				int driveIndex=path.IndexOf(':');
				if(driveIndex > 0)
				{
					drive = path.Substring(0,driveIndex)+":\\";
				}
				else
				{
					//something wrong.
					return path;
				}

				// Try call by WNetGetUniversalNameW
				RemoteNameInfo rmi = GetRemoteNameInfo(path,false);
			
				if(rmi == null)
				{
					string uncPath = "\\\\" + Environment.MachineName + "\\";

					// Try by netshare else cancel it.
					string shortPath = GetSharePath(drive);
					
					if(shortPath != "")
					{
						uncPath+= shortPath; 
					}
					else
					{
						return path;
					}

					return (uncPath + path.Substring(driveIndex + 1)).TrimEnd('\\');
				}
			
				return rmi.UniversalName.TrimEnd('\\');
			}
			catch(Exception ex)
			{
				if(throwOnError)
				{
					throw ex;
				}
				else
				{
					return "" ;//for backward compatibility
				}
			}
		}

		/// <summary>
		/// Enums the shares on this workstation and returns the name of a share
		/// that corresponds to the localPath.
		/// </summary>
		/// <param name="localPath"></param>
		/// <returns></returns>
		private static string GetSharePath(string localPath)
		{

			int entriesread = 0;
			int totalentries = 0;
			int resumeHandle = 0;
			int ret = 0;

			int nStructSize = Marshal.SizeOf(typeof(SHARE_INFO_2));
			
			IntPtr bufPtr = IntPtr.Zero;

			do
			{
				bufPtr = IntPtr.Zero;

				try
				{
					ret = NetShareEnum(null,2,ref bufPtr,MAX_PREFERRED_LENGTH,ref entriesread,ref totalentries,ref resumeHandle);

					if(ret == NOERROR || ret == ERROR_MORE_DATA)
					{
						IntPtr currentPtr = bufPtr;
						
						for(int i=0;i<entriesread;i++)
						{
							SHARE_INFO_2 shareInfo = (SHARE_INFO_2)Marshal.PtrToStructure(currentPtr,typeof(SHARE_INFO_2));
							
							if(shareInfo.shi2_path.ToLower() == localPath.ToLower())
							{
								return shareInfo.shi2_netname;
							}		

							currentPtr = new IntPtr(currentPtr.ToInt64() + nStructSize);
						}
					}
				}
				finally
				{
					if(bufPtr != IntPtr.Zero)
					{
						NetApiBufferFree(bufPtr);
					}
					
				}

			} while (ret == ERROR_MORE_DATA);

			return "";
		}

		/// <summary>
		/// Call WNetGetUniversalNameW for remote path
		/// </summary>
		/// <param name="path">local drive path including filename</param>
		/// <param name="throwOnError">true -> throw errors</param>
		/// <returns>RemoteNameInfo object</returns>
		public static RemoteNameInfo GetRemoteNameInfo(string path, bool throwOnError)
		{
			try
			{
				//returns UNC path and remaining path.
				int remoteNameInfoStructureSize	= 0;
				int ret = 0;

				if((ret = WNetGetUniversalNameW(path,REMOTE_NAME_INFO_LEVEL, (IntPtr)IntPtr.Size, ref remoteNameInfoStructureSize)) != ERROR_MORE_DATA)
				{
					throw new Win32Exception(ret);
				}
			
				IntPtr buffer = Marshal.AllocCoTaskMem(remoteNameInfoStructureSize);
				try
				{
					if((ret = WNetGetUniversalNameW(path,REMOTE_NAME_INFO_LEVEL, buffer, ref remoteNameInfoStructureSize)) != NOERROR)
					{
						throw new Win32Exception( ret );
					}
					
					REMOTE_NAME_INFO info = (REMOTE_NAME_INFO)Marshal.PtrToStructure( buffer, typeof(REMOTE_NAME_INFO) ); 
				
					RemoteNameInfo rmi = new RemoteNameInfo(
						Marshal.PtrToStringAuto( info.lpUniversalName ),
						Marshal.PtrToStringAuto( info.lpConnectionName ),
						Marshal.PtrToStringAuto( info.remainingPath ) );

					return rmi;
				}
				finally
				{
					if( buffer != IntPtr.Zero )
					{
						Marshal.FreeCoTaskMem( buffer );
					}
				}
			}
			catch(Exception ex)
			{
				if(throwOnError)
				{
					throw ex;
				}
				else
				{
					return null ;
				}
			}
		}

		/// <summary>
		/// Moves file from one sructure to another
		/// </summary>
		/// <param name="file">full path to file</param>
		/// <param name="fileRootFolder">old structure of files</param>
		/// <param name="newRootFolder">new structure of files</param>
		/// <returns>full path to file in new structure</returns>
		public static string ChangeFolderOfFile(string file, string fileRootFolder, string newRootFolder)
		{
			

			string path = Path.GetDirectoryName(file).TrimEnd( Path.DirectorySeparatorChar );

			string fileFolder = path.ToLower().Replace( fileRootFolder.ToLower().TrimEnd(Path.DirectorySeparatorChar) ,"").TrimStart(Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar).Trim();

			string newRoot = newRootFolder.TrimEnd(Path.DirectorySeparatorChar);

			if (!String.IsNullOrEmpty(fileFolder))
			{
				newRoot = newRoot + Path.DirectorySeparatorChar + fileFolder;
			}

			newRoot += Path.DirectorySeparatorChar;

			newRoot +=  Path.GetFileName(file);

			return newRoot;
		}

		/// <summary>
		/// Moves file from one sructure to another
		/// </summary>
		/// <param name="file">full path to file</param>
		/// <param name="fileRootFolder">old structure of files</param>
		/// <param name="newRootFolder">new structure of files</param>
		/// <param name="createFolder">true will create the folder</param>
		/// <returns>full path to file in new structure</returns>
		public static string ChangeFolderOfFile(string file, string fileRootFolder, string newRootFolder,bool createFolder)
		{
			string res = ChangeFolderOfFile(file,fileRootFolder,newRootFolder);

			if(createFolder)
			{
				string folderName = Path.GetDirectoryName(res);
				SafeCreateFolder(folderName);
			}

			return res;
			
		}

		/// <summary>
		/// Compare path1 and path2 and return true if equal
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <returns></returns>
		public static bool IsPathEqual(string p1, string p2)
		{
			string path1 = p1.ToLower().TrimEnd().TrimEnd(Path.DirectorySeparatorChar).TrimEnd();
			string path2 = p2.ToLower().TrimEnd().TrimEnd(Path.DirectorySeparatorChar).TrimEnd();

			return (path1 == path2);
		}

		/// <summary>
		/// Get folder name from folder path
		/// </summary>
		/// <param name="folderPath"></param>
		/// <returns></returns>
		public static string GetFolderName(string folderPath)
		{
			if(string.IsNullOrEmpty(folderPath) )
			{
				return "";
			}

			string tmpPath = folderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			// Last index of directory separator
			int indx = tmpPath.LastIndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });

			if(indx < 0)
			{
				return tmpPath;
			}
				
			return tmpPath.Substring(indx+1);				
		}
	}

	#region FileNameException

	/// <summary>
	/// Handle unique file name specific exceptions. Used inside GetUniquePath.
	/// </summary>
	public class FileNameException : Exception
	{
		public FileNameException(string message)
			: base (message)
		{
		}

		public FileNameException(string message, Exception innerException)
			: base (message, innerException)
		{

		}
	}
	#endregion
}
