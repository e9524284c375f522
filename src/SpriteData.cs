/// <summary>
/// Pairs an archive file name with its raw bytes; both are set only by the constructor.
/// </summary>
public class SpriteData
{
    public SpriteData(string _fileName, byte[] _fileData)
    {
        fileName = _fileName;
        fileData = _fileData;
    }

    public string fileName { get; private set; }

    public byte[] fileData { get; private set; }
}
