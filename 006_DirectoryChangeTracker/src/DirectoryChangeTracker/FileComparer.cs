/*
 * Tells whether two files hold the same bytes. Both files open read-only with shared read access,
 * a length mismatch returns false at once, and otherwise the bytes are compared pair by pair.
 */
namespace DirectoryChangeTracker
{
    using System.IO;

    public sealed class FileComparer : IFileComparer
    {
        public bool Compare(string one, string other)
        {
            using (FileStream oneStream = new FileStream(one, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (FileStream otherStream = new FileStream(other, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (oneStream.Length != otherStream.Length)
                    return false;

                int oneByte, otherByte;
                // Equal lengths mean both streams reach -1 together, so delta is zero only when
                // every byte matched.
                do
                {
                    oneByte = oneStream.ReadByte();
                    otherByte = otherStream.ReadByte();
                } while ((oneByte == otherByte) && (oneByte != -1));

                int delta = oneByte - otherByte;
                return delta == 0;
            }
        }
    }
}
