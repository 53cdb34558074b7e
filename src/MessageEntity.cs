/// <summary>
/// 消息体：Key 为消息标识，Value 为附带的参数
/// </summary>
public class MessageEntity
{
    public string Key;
    public object[] Value;

    public MessageEntity(string key, params object[] value)
    {
        Key = key;
        Value = value;
    }
}
