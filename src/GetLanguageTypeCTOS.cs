/// <summary>
/// Serializes packet code 171 at construction, with a single language type byte as its body.
/// </summary>
public class GetLanguageTypeCTOS : LinkWriteOnlyPacket
{	
	private sbyte languageType;
	public GetLanguageTypeCTOS (sbyte languageTypes) : base(171)
	{
		languageType = languageTypes;
		
		logic();
	}
	
	private void logic()
	{
		
		try		
		{
			writeByte(languageType);
		}catch(System.IO.IOException ex){}
	}
	
}
