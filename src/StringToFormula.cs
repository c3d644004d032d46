/*
 * Evaluates an arithmetic expression string using DataTable.Compute as the parser and returns the
 * result as a double.
 */
using System;
using System.Data;
using System.Globalization;

/// <summary>
/// Works out an arithmetic expression such as "2*5+1".
/// </summary>
public class StringToFormula
{
    public static double Eval(string formula)
    {
        using (DataTable table = new DataTable())
        {
            table.Locale = CultureInfo.InvariantCulture;
            object value = table.Compute(formula, string.Empty);
            // Compute returns a boxed number of whatever type the expression gives, so "2*5+1"
            // yields 11 here as 11.0.
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }
}
