using System;
using System.IO;

public class myReports
{
    public string getFileName(string mAlarmNo)
    {
        return "History_" + mAlarmNo + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
    }
    // The PDFs folder beside web.config, which ../PDFs/ serves from the pages' folders.
    public string getPDFPath(string mWebConfigPath, string mFileName)
    {
        string mFolder = Path.Combine(Path.GetDirectoryName(mWebConfigPath), "PDFs");
        Directory.CreateDirectory(mFolder);
        return Path.Combine(mFolder, mFileName + ".pdf");
    }
}
