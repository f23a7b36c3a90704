/*
 * Parses one CSV file at a time from a data folder beside the program into rows of string cells.
 * It then offers typed reads by row and column. A single lazily created instance holds the rows,
 * so a caller must finish reading one table before another LoadFile replaces it. Parsing is one
 * pass over the text that tracks whether it is inside quotes. The numeric getters parse with the
 * invariant culture, so a dot is always the decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// 读取CSV表格：data/<表名>.csv（UTF-8，逗号分隔，支持引号与""转义，第0行是信息头）
/// 所有表共用一个缓存 m_ArrayData，每次LoadFile都会刷新
/// </summary>
public class ReadeData_CSV
{
    private static ReadeData_CSV instance;

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static ReadeData_CSV GetInstance()
    {
        if (instance == null)
            instance = new ReadeData_CSV();

        return instance;
    }

    //表格数据（每行一个单元格数组）
    public List<string[]> m_ArrayData = new List<string[]>();

    //表格所在的文件夹（程序目录下的data）
    private string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
    //当前语言（语言相关的表格由表名里的 Language/<Simplified|Traditional>/ 区分）
    private LanguageType languageType;

    public void SetDataPath(LanguageType languageType)
    {
        this.languageType = languageType;
    }

    /// <summary>
    /// 加载表格，fileName 是不带后缀的相对路径，例如 "Child/Job_data"
    /// columnCount 是语言表的列数，只作说明，行按实际单元格读入
    /// </summary>
    public void LoadFile(string fileName, int columnCount = 0)
    {
        // The whole file is read before the old rows are cleared. A missing file throws here and
        // leaves the previous table in place.
        string text = File.ReadAllText(Path.Combine(dataPath, fileName + ".csv"), Encoding.UTF8);

        m_ArrayData.Clear();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        // While this is true, commas and line breaks are kept as cell text, so a quoted cell can
        // span several lines.
        bool inQuotes = false;
        // Separates a blank line, which is dropped, from a line holding only empty cells. A line
        // of just "," counts because the comma sets it and yields two empty cells.
        bool lineHasContent = false;

        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    // A doubled quote inside a quoted cell becomes one literal quote and skips the
                    // second character, e.g. "a""b" becomes a"b.
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        // A closing quote only leaves quoted mode. Any text after it, up to the
                        // next comma, is appended to the same cell.
                        inQuotes = false;
                    }
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                // A quote outside quoted mode starts one even in the middle of a cell, and the
                // quote itself is not stored. Thus "" alone yields one empty cell on a line that
                // still counts.
                inQuotes = true;
                lineHasContent = true;
            }
            else if (c == ',')
            {
                // Reusing the builder by setting Length to zero avoids a new allocation per cell.
                row.Add(cell.ToString());
                cell.Length = 0;
                lineHasContent = true;
            }
            else if (c == '\r' || c == '\n')
            {
                // A CR followed by LF is consumed as one break, so Windows and Unix line endings
                // both end exactly one row.
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                //空行不算数据
                if (lineHasContent)
                {
                    row.Add(cell.ToString());
                    m_ArrayData.Add(row.ToArray());
                }
                row.Clear();
                cell.Length = 0;
                lineHasContent = false;
            }
            else
            {
                cell.Append(c);
                lineHasContent = true;
            }
        }
        // Flushes a final line that has no trailing newline. An unterminated quote sends the rest
        // of the file into this last cell.
        if (lineHasContent)
        {
            row.Add(cell.ToString());
            m_ArrayData.Add(row.ToArray());
        }
    }

    /// <summary>
    /// Unlike GetString, the numeric getters do not check the column. An empty or non-numeric cell
    /// throws FormatException, and a missing column throws an index error.
    /// </summary>
    public int GetInt(int row, int col)
    {
        return int.Parse(m_ArrayData[row][col], NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public long GetLong(int row, int col)
    {
        return long.Parse(m_ArrayData[row][col], NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public float GetFloat(int row, int col)
    {
        return float.Parse(m_ArrayData[row][col], NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    public double GetDouble(int row, int col)
    {
        return double.Parse(m_ArrayData[row][col], NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    //空单元格或缺少的单元格返回空字符串
    public string GetString(int row, int col)
    {
        // Only the column is bounds-checked. A row index past the table still throws.
        if (col >= m_ArrayData[row].Length)
            return string.Empty;

        return m_ArrayData[row][col];
    }

    //返回原始文本，由调用方 Convert.To*
    public object GetObject(int row, int col)
    {
        return GetString(row, col);
    }
}
