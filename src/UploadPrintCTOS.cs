/// <summary>
/// Builds the print upload request from the constructor: a count byte, that many Print_Struct
/// entries each written by its toWrite, then the icon bytes.
/// </summary>
public class UploadPrintCTOS : LinkWriteOnlyPacket {
	private sbyte chadianSize;
	private Print_Struct[] printArray;
	private byte[] icoData;
	
	public UploadPrintCTOS(sbyte chadianSizes,Print_Struct[] printArray,byte[] icoDatas):base(1301) {
		this.chadianSize = chadianSizes;
		this.printArray = printArray;
		this.icoData = icoDatas;
		logic ();
	}
	private void logic() {
		try {
			writeByte(chadianSize);
			// Only the first chadianSize entries are written, so printArray must hold at least
			// that many; a negative count writes none.
			for(int i=0;i<chadianSize ;i++){
				Print_Struct t= printArray[i];
				t.toWrite (this);
			}
			writeBytes(icoData);
		}
		catch (System.IO.IOException) {
		}	
	}
}
