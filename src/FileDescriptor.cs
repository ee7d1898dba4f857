namespace FTM.Data.DB
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Container for read and write implementation version. 
    /// </summary>
    public class FileDescriptor
    {
        /// <summary>
        /// A Tuple provides value equality over all three parts, which Equals relies on.
        /// </summary>
        private readonly Tuple<Int32, Int32, Int32> _val;

        /// <summary>
        /// The sentinel -1.-1.-1 compares below any descriptor with a non-negative version under
        /// the &lt; operator.
        /// </summary>
        private static readonly FileDescriptor _illegalVersion = new FileDescriptor(-1, -1, -1);

        public static FileDescriptor IllegalVersion { get { return _illegalVersion; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDescriptor"/> class.
        /// </summary>
        /// <param name="fileVersion">File version</param>
        /// <param name="fileRevision">File revision</param>
        /// <param name="platform">The platform specified on file.</param>
        public FileDescriptor(Int32 fileVersion, Int32 fileRevision, Int32 platform)
        {
            // Immutable after construction, so instances can be shared and safely used as
            // dictionary keys.
            _val = new Tuple<Int32, Int32, Int32>(fileVersion, fileRevision, platform);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDescriptor"/> class.
        /// </summary>
        /// <param name="fileVersion">File version</param>
        /// <param name="fileRevision">File revision</param>
        public FileDescriptor(Int32 fileVersion, Int32 fileRevision)
            : this(fileVersion, fileRevision, 0)
        {
        }

        public Int32 FileVersion { get { return _val.Item1; } }
        public Int32 FileRevision { get { return _val.Item2; } }
        public Int32 Platform { get { return _val.Item3; } }

        /// <summary>
        /// Print a tring FileVersion.FileRevision.Platform
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Example: (2019, 23, 1) gives "2019.23.1", which TryParse reads back into an equal
            // descriptor.
            return string.Format("{0}.{1}.{2}", _val.Item1, _val.Item2, _val.Item3);
        }

        /// <summary>
        /// Try to parse string representation of file version, file revision and platform
        /// </summary>
        /// <param name="s">String image of translation information</param>
        /// <param name="descriptor">FileDescriptor to be parsed</param>
        /// <returns>true is the parsing was successful</returns>
        [SuppressMessage("ReSharper", "InvertIf")]
        public static Boolean TryParse(String s, out FileDescriptor descriptor)
        {
            descriptor = null;

            // Null and "" fail without an exception, and descriptor stays null.
            if (String.IsNullOrEmpty(s))
            {
                return false;
            }

            var parts = s.Split('.');
            if (parts.Length != 3)
            {
                return false;
            }

            Int32 version;
            // Int32.TryParse uses the current culture and allows leading and trailing whitespace
            // and a sign, so " -1" parses.
            if (!Int32.TryParse(parts[0], out version))
            {
                return false;
            }

            Int32 revision;
            if (!Int32.TryParse(parts[1], out revision))
            {
                return false;
            }

            Int32 platform;
            if (!Int32.TryParse(parts[2], out platform))
            {
                return false;
            }

            // Assigned only when all three parts parse, so a false result always leaves descriptor
            // null.
            descriptor = new FileDescriptor(version, revision, platform);
            return true;
        }

        public override Boolean Equals(object obj)
        {
            // ReSharper disable once InvertIf
            if (obj is FileDescriptor)
            {
                // Compares all three values; two descriptors are equal only if version, revision
                // and platform all match.
                return _val.Equals(((FileDescriptor)obj)._val);
            }
            return base.Equals(obj);
        }

        public override Int32 GetHashCode()
        {
            // XOR makes permutations collide: (1,2,3) and (3,2,1) both hash to 0 (1^2=3, 3^3=0).
            // The hash stays consistent with Equals.
            return _val.Item1 ^ _val.Item2 ^ _val.Item3;
        }

        public static Boolean operator <(FileDescriptor x, FileDescriptor y)
        {
            // Lexicographic comparison on version, then revision, then platform. Example: 2.0.0 <
            // 2.1.0 is true, and 2.1.5 < 2.1.3 is false. A null operand throws
            // NullReferenceException.
            if (x.FileVersion < y.FileVersion)
            {
                return true;
            }
            if (x.FileVersion == y.FileVersion)
            {
                if (x.FileRevision < y.FileRevision)
                {
                    return true;
                }
                if ((x.FileRevision == y.FileRevision) && (x.Platform < y.Platform))
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean operator >(FileDescriptor x, FileDescriptor y)
        {
            // Mirrors operator <; equal descriptors are neither < nor >.
            if (x.FileVersion > y.FileVersion)
            {
                return true;
            }
            if (x.FileVersion == y.FileVersion)
            {
                if (x.FileRevision > y.FileRevision)
                {
                    return true;
                }
                if ((x.FileRevision == y.FileRevision) && (x.Platform > y.Platform))
                {
                    return true;
                }
            }
            return false;
        }

        public static Boolean operator ==(FileDescriptor x, FileDescriptor y)
        {
            // ReSharper disable once ArrangeStaticMemberQualifier
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // Only x needs a null check, because Equals on a non-null x with a null y returns
            // false.
            if ((object)x == null)
            {
                return false;
            }

            // ReSharper disable once AssignNullToNotNullAttribute
            // ReSharper disable once PossibleNullReferenceException
            return x.Equals(y);
        }

        public static Boolean operator !=(FileDescriptor x, FileDescriptor y)
        {
            // ReSharper disable once ArrangeStaticMemberQualifier
            if (ReferenceEquals(x, y))
            {
                return false;
            }

            if ((object)x == null)
            {
                return true;
            }

            // ReSharper disable once AssignNullToNotNullAttribute
            // ReSharper disable once PossibleNullReferenceException
            return !x.Equals(y);
        }
    }
}
