/*
 * Builds one combined localisation file from five text assets. On start, unless
 * CompleteLanguage.txt already exists, it joins the key, English, French, Spanish and Italian
 * assets line by line into comma-separated rows. ExtractStart writes the first comma field of each
 * line of txtFile to KEYSLanguage.txt. It must call OpenFiles, ReadFile and CloseFiles in that
 * order, because the writer is created in the first call and then used and closed by the other
 * two.
 */
using UnityEngine;
using System.IO;

public class GetFiles : MonoBehaviour {

	public TextAsset txtFile;
	
	StreamWriter streamWriterEnglish;
	StreamWriter streamWriterDutch;
	StreamWriter streamWriterKEYS;
    public TextAsset KeysFile;
    public TextAsset FrenchFile;
    public TextAsset EnglishFile;
    public TextAsset ESFile;
    public TextAsset ITFile;


    private string fileNameEnglish = "EnglishLanguage.txt";
    private string fileNameKeys = "KEYSLanguage.txt";
    private string fileNameDutch = "DutchLanguage.txt";
    private string fileNameComplete = "CompleteLanguage.txt";
	
	private string KEYS = string.Empty;
	private string ENGLISH = string.Empty;
	private string DUTCH = string.Empty;

    StreamWriter streamWriterCompleteFile;

    // Use this for initialization
    void Start () {
        // An existing output file is left untouched. The relative name resolves against the
        // process's current directory.
        if (File.Exists(fileNameComplete))
        {
            Debug.Log(fileNameComplete + " already exists.");
            return;
        }
        streamWriterCompleteFile = File.CreateText(fileNameComplete);
        OpenFilesForReading();
	}

    private void OpenFilesForReading()
    {
        Debug.Log("Read File Called");
        // Lines are split on '\n' only, so a carriage return at the end of a line stays part of
        // that line.
        string[] lines1 = KeysFile.text.Split('\n');
        string[] lines2 = EnglishFile.text.Split('\n');
        string[] lines3 = FrenchFile.text.Split('\n');
        string[] lines4 = ESFile.text.Split('\n');
        string[] lines5 = ITFile.text.Split('\n');
        int index = 0;

        foreach (string line in lines1)
        {
            // Rows stop once any translation runs out of lines. For example, 120 keys and 118
            // Italian lines give 118 rows, and the last two keys are dropped.
            if (index < lines2.Length && index < lines3.Length &&
                index < lines4.Length && index < lines5.Length)
            {
                string line1 = line;
                string line2 = lines2[index];
                string line3 = lines3[index];
                string line4 = lines4[index];
                string line5 = lines5[index];
                index++;


                // Fields are joined without quoting, so a comma inside a translation adds extra
                // columns to the row.
                string total_string = line1 + "," + line2 + "," + line3 + "," + line4 + "," + line5;
                streamWriterCompleteFile.WriteLine(total_string);
            }
        }
        // At this point index equals the number of rows written.
        Debug.Log("MAX idnex is" + index);
        streamWriterCompleteFile.Close();
    }
	
	private void ExtractStart()
	{
		OpenFiles();
		ReadFile();
		CloseFiles();
	}
	
	private void OpenFiles()
	{
        if (File.Exists(fileNameKeys))
        {
            Debug.Log(fileNameKeys + " already exists.");
            return;
        }
        streamWriterKEYS = File.CreateText(fileNameKeys);
	}
	
	private void ReadFile()
	{
		Debug.Log("Read File Called");
		string[] lines = txtFile.text.Split('\n');
		
		foreach (string line in lines)
		{
			ExtractLanguage(line);
		}
	}
	
	private void ExtractLanguage(string lang)
	{
		string[] lines = lang.Split(',');
		
		// Only lines with at least three comma fields add a key; blank lines and lines with one or
		// two fields are skipped.
		if (lines != null && lines.Length > 2)
		{
			KEYS = lines[0];
			streamWriterKEYS.WriteLine(KEYS);
		}
	}
	
	private void CloseFiles()
	{
		streamWriterKEYS.Close();
	}
	
}
