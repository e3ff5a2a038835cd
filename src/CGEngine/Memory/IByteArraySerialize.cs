/*
 * Declares the read and write contract for ByteArrayBuffer data, plus an empty marker interface.
 */
namespace CGEngine.Memory
{
    /// <summary>以 ByteArrayBuffer 讀寫的資料</summary>
    public interface IByteArraySerialize
    {
        void Serialize(ByteArrayBuffer iData);
        void Deserialize(ByteArrayBuffer iData);
    }

    /// <summary>禮包等資料流的標記</summary>
    public interface IDataFlow
    {
    }
}
