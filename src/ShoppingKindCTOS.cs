/// <summary>
/// Sends code 1111 with a goods id int followed by a phone number string. IOExceptions while
/// writing are dropped.
/// </summary>
public class ShoppingKindCTOS : LinkWriteOnlyPacket
{
    int goodsId;
    string phoneNumber;
    public ShoppingKindCTOS(int goodsIds ,string phoneNumbers):base(1111)
    {
        goodsId = goodsIds;
        phoneNumber = phoneNumbers;
        logic(); 
    }
    void logic()
    {
        try {
            writeInt(goodsId);
            writeUTF(phoneNumber);
        } catch (System.IO.IOException)
        {
            
        }
    }
}
