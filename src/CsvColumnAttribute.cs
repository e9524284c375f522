/*
 * Attribute that tags a member with a column index and an optional default value; the one-argument
 * constructor leaves the default null.
 */
using global::System;

public class CsvColumnAttribute : Attribute
{
	public int ColumnIndex
	{
		get;
		set;
	}

	public object DefaultValue
	{
		get;
		set;
	}

	public CsvColumnAttribute(int columnIndex)
		: this(columnIndex, null)
	{
	}

	public CsvColumnAttribute(int columnIndex, object defaultValue)
	{
		ColumnIndex = columnIndex;
		DefaultValue = defaultValue;
	}
}
