/// <summary>
/// Holds one barrage entry's role id, role name and content. toRead fills them from a long followed
/// by two UTF strings, so the sender must write them in that same sequence.
/// </summary>
public class Barrage_Struct
 {
    long roleId;
    string roleName;
    string content;

    public long RoleId
    {
        get
        {
            return roleId;
        }

        set
        {
            roleId = value;
        }
    }

    public string RoleName
    {
        get
        {
            return roleName;
        }

        set
        {
            roleName = value;
        }
    }

    public string Content
    {
        get
        {
            return content;
        }

        set
        {
            content = value;
        }
    }

    public void toRead(LinkReadAndWritePacket r)
    {
        roleId = r.readLong();
        roleName = r.readUTF();
        content = r.readUTF();
    }
}
