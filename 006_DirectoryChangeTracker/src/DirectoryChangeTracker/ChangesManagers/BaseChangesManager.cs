/*
 * Shared base for the extract and apply managers. It holds the comparer, logger and patchers,
 * defines the .cc-patch/.cc-base/.cc-origin naming scheme, and pairs files from two folder trees
 * by relative path. GetPairs yields FilePair values whose Type says whether a file is on both
 * sides or on one side only. FileItem equality, which looks at the absolute path alone, drives the
 * removals during that pairing.
 */
using DirectoryChangeTracker.FilePatchers;
using DirectoryChangeTracker.Logging;
using DirectoryChangeTracker.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DirectoryChangeTracker.ChangesManagers
{
    public abstract class BaseChangesManager
    {
        #region Fields

        /// <summary>
        /// The patch extension is appended to the whole file name ('Strings.resx' becomes
        /// 'Strings.resx.cc-patch'). The two suffixes below are instead inserted before the
        /// extension ('Form.cs' becomes 'Form.cc-base.cs').
        /// </summary>
        protected const string PatchExtension = ".cc-patch";
        protected const string BaseSuffix = ".cc-base";
        protected const string OriginSuffix = ".cc-origin";

        #endregion Fields

        #region Constructors

        protected BaseChangesManager(IFileComparer comparer, IFileChangeTrackerLogger logger, params IFilePatcher[] patchers)
        {
            Comparer = comparer;
            Logger = logger;
            Patchers = patchers;
        }

        #endregion Constructors

        #region Properties

        public IFileComparer Comparer
        {
            get;
            set;
        }

        public IFileChangeTrackerLogger Logger { get; set; }

        /// <summary>
        /// Order matters, because callers take the first patcher whose Supported returns true.
        /// </summary>
        public IFilePatcher[] Patchers { get; private set; }

        #endregion Properties

        /// <summary>
        /// Pairs files of leftPath with files of rightPath that have the same relative path, using
        /// exact string match. Left files without a match are appended as OnlyLeft, and right files
        /// without a match become OnlyRight. leftPath is listed eagerly. The result is lazy and
        /// removes matched items from leftFiles while enumerated, so it must be enumerated once: a
        /// second pass would find no left matches.
        /// </summary>
        protected static IEnumerable<FilePair> GetPairs(string leftPath, string rightPath)
        {
            var leftFiles = (
                from f in Directory.EnumerateFiles(leftPath, "*", SearchOption.AllDirectories)
                select new FileItem(leftPath.EvaluateRelativePath(f), f)).ToList();
            // When rightPath does not exist, the right side holds the same items as the left, so
            // each file pairs with itself as Both.
            IEnumerable<FileItem> rightFiles = Directory.Exists(rightPath)
                ? Directory.EnumerateFiles(rightPath, "*", SearchOption.AllDirectories).Select(f => new FileItem(rightPath.EvaluateRelativePath(f), f))
                : new List<FileItem>(leftFiles); // жёсткая копия что бы операции со списком не имели влияния
            // Union reads leftFiles only after every right item is processed, so it sees just the
            // left files that found no match.
            return rightFiles.Select(right =>
            {
                // A miss returns default(FileItem), which equals FileItem.Empty because both have
                // a null Absolute.
                FileItem left = leftFiles.FirstOrDefault(f => f.Relative == right.Relative);
                if (!left.Equals(FileItem.Empty))
                {
                    leftFiles.Remove(left);
                }
                return new FilePair(left, right);
            }).Union(leftFiles.Select(f => new FilePair(f, FileItem.Empty)));
        }

        protected static string GetBaseFileName(string newFile)
        {
            return GetChangesFileName(newFile, BaseSuffix);
        }
        protected static string GetOriginFileName(string newFile)
        {
            return GetChangesFileName(newFile, OriginSuffix);
        }
        protected static string GetPatchFileName(string newFile)
        {
            return $"{newFile}{PatchExtension}";
        }

        private static string GetChangesFileName(string newFile, string suffix)
        {
            // E.g. 'C:\p\Form1.Designer.cs' with '.cc-origin' gives
            // 'C:\p\Form1.Designer.cc-origin.cs'. A name without an extension gets the suffix at
            // its end.
            return Path.Combine(Path.GetDirectoryName(newFile), $"{Path.GetFileNameWithoutExtension(newFile)}{suffix}{Path.GetExtension(newFile)}");
        }

        /// <summary>
        /// Checks the second-to-last extension, case-sensitively. 'Form.cc-base.cs' and
        /// 'Form.cc-origin.cs' match, while 'Strings.resx.cc-patch' and 'Form.cc-base' do not.
        /// </summary>
        protected bool IsChangeTrackerFile(string filePath)
        {
            var extension = Path.GetExtension(Path.GetFileNameWithoutExtension(filePath));
            if (extension == BaseSuffix || extension == OriginSuffix)
            {
                return true;
            }

            return false;
        }

        #region Nested type: FilePair

        public struct FilePair
        {
            #region Constructors

            public FilePair(FileItem left, FileItem right)
                : this()
            {
                Left = left;
                Right = right;
            }

            #endregion Constructors

            #region Properties

            public FileItem Left { get; private set; }
            public FileItem Right { get; private set; }

            /// <summary>
            /// If both sides are empty the result is OnlyRight, since Left is tested first.
            /// </summary>
            public FilePairType Type
            {
                get
                {
                    if (Left.Equals(FileItem.Empty))
                    {
                        return FilePairType.OnlyRight;
                    }
                    if (Right.Equals(FileItem.Empty))
                    {
                        return FilePairType.OnlyLeft;
                    }
                    return FilePairType.Both;
                }
            }

            public string Relative
            {
                get
                {
                    // Left's path is preferred. For OnlyRight pairs Left.Relative is null, so
                    // Right's path is used.
                    return Left.Relative ?? Right.Relative;
                }
            }

            #endregion Properties

            public override string ToString()
            {
                return string.Format("{0}, {1}", Left.Relative ?? Right.Relative, Type);
            }
        }

        #endregion Nested type: FilePair

        #region Nested type: FilePairType

        public enum FilePairType
        {
            Both,
            OnlyLeft,
            OnlyRight
        }

        #endregion Nested type: FilePairType

        #region Nested type: FileItem

        public struct FileItem : IEquatable<FileItem>
        {
            /// <summary>
            /// Default value with null paths, used as the no-file marker on either side of a
            /// FilePair.
            /// </summary>
            public static FileItem Empty = new FileItem();

            #region Constructors

            public FileItem(string relative, string absolute)
                : this()
            {
                Relative = relative;
                Absolute = absolute;
            }

            #endregion Constructors

            #region Properties

            public string Relative { get; private set; }
            public string Absolute { get; private set; }

            #endregion Properties

            #region IEquatable<FileItem> Members

            /// <summary>
            /// Identity is the absolute path alone, compared ordinally and case-sensitively, and
            /// Relative is ignored. GetHashCode follows the same rule and gives 0 for a null path.
            /// </summary>
            public bool Equals(FileItem other)
            {
                return string.Equals(Absolute, other.Absolute);
            }

            #endregion IEquatable<FileItem> Members

            public override bool Equals(object obj)
            {
                if (obj == null) return false;
                return obj is FileItem item && Equals(item);
            }

            public override int GetHashCode()
            {
                return Absolute?.GetHashCode() ?? 0;
            }
        }

        #endregion Nested type: FileItem
    }
}
