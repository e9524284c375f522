/*
 * Runs the interpreter's bitwise, logical and bitwise-not statements, and measures an if block.
 * BitControl splits the current script line into space-separated tokens and looks up each operand
 * in the local, Ingame, Perman and if-local stores. It then computes the result and writes it into
 * whichever store holds the target name. Ingame and Perman results are also passed to the
 * GlobalManager singleton. GetIfRange copies lines into ifscriptLine until the braces balance,
 * passes the count to RunIfMethod, and then moves nowViewLine and currentLine according to
 * IfStartCheck. Both methods work through shared fields such as activescriptLine, nowViewLine,
 * labelLine and variableLine, so they act on whatever line nowViewLine points at.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using System.Xml.XPath;

namespace CaltaDex.System
{
    public partial class ScriptParser : MonoBehaviour
    {

        ///=================================================================
        /// ビット演算
        ///=================================================================
        private void BitControl(int _nowViewLine, bool _OperatorS, string _Operator)
        {
            // The statement is read from activescriptLine at the shared nowViewLine field, so that
            // field must point at the statement before this runs. Only the piece before the first
            // splitLinefeedr separator (labelLine[0]) is kept, so anything after that separator is
            // ignored.
            labelLine = activescriptLine[nowViewLine].Split(splitLinefeedr[0]);

            // Tokens are split on the first splitHalfSpace element. Only indices 0 (target), 2
            // (left or sole operand) and 4 (right operand) are read below, because the operator
            // arrives through _Operator. For tokens a, =, b, &, c the target is "a", the left
            // operand "b" and the right "c". A two-operand line with fewer than five tokens throws
            // IndexOutOfRangeException at index 4.
            variableLine = labelLine[0].Split(splitHalfSpace[0]);


            // True selects the two-operand path. False selects the one-operand "~" path further
            // down.
            if (_OperatorS)
            {
                // Each operand starts as transNum's value for the raw token. The lookups below
                // overwrite it only when the token is a known variable name, so a literal operand
                // keeps the transNum result.
                int intTempLeft = transNum(variableLine[2]);
                int intTempRight = transNum(variableLine[4]);
                // The raw token texts are kept for the logical branches, which compare strings
                // rather than integers. A literal such as "true" stays as typed unless it names a
                // variable.
                string TempLeft = variableLine[2];
                string TempRight = variableLine[4];

                //左辺はLocalか右辺はInteger
                if (VariableLocal.ContainsKey(variableLine[0]))
                {
                    
                    //左のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        // The lookups run in a fixed order (local, Ingame, Perman, if-local) with
                        // no else between them, so when a name exists in several stores the last
                        // matching one wins. For example, a name in both VariableLocal and Permans
                        // takes the Perman value.
                        intTempLeft = VariableLocal[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        var value = Ingames[variableLine[2]];
                        // int.TryParse writes 0 when the string is not an integer. An Ingame value
                        // like "true" therefore turns the operand into 0, replacing any value
                        // found earlier.
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        var value = Permans[variableLine[2]];
                        // The same TryParse rule applies to Perman strings: a value such as "12"
                        // gives 12, while "abc" gives 0.
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        // The if-local store is checked last, so its value overrides every other
                        // store for the left operand.
                        intTempLeft = VariableIFLocal[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[4]))
                    {
                        // The right operand is resolved from index 4 in the same store order, with
                        // the same last-match-wins rule.
                        intTempRight = VariableLocal[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        var value = Ingames[variableLine[4]];
                        // A non-numeric Ingame string makes the right operand 0. With "&" that
                        // forces the result to 0, and with "|" or "^" it leaves the left value
                        // unchanged.
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        var value = Permans[variableLine[4]];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[4]))
                    {
                        // The if-local store is checked last here too, so it decides the right
                        // operand whenever it holds the name.
                        intTempRight = VariableIFLocal[variableLine[4]];
                    }

                    // Operators are matched with Contains, which is a substring test, in this
                    // order. A ">>=" operator contains ">>" and is handled as a shift. "&=" is
                    // tested before "&" because it also contains "&".
                    if (_Operator.Contains(">>"))
                    {
                        // C# uses only the low five bits of an int shift count, and >> keeps the
                        // sign. So 8 >> 33 gives 4 (shift by 1), and -8 >> 1 gives -4.
                        VariableLocal[variableLine[0]] = intTempLeft >> intTempRight;
                    }
                    else if (_Operator.Contains("<<"))
                    {
                        // Bits shifted past the top are lost. 1 << 31 gives -2147483648, and 1 <<
                        // 33 gives 2 because the count is masked to 1.
                        VariableLocal[variableLine[0]] = intTempLeft << intTempRight;
                    }
                    else if (_Operator.Contains("&="))
                    {
                        // The compound form stores left & right, for example 12 & 10 = 8. The
                        // extra assignment changes only the method's local intTempLeft, not any
                        // stored variable.
                        VariableLocal[variableLine[0]] = intTempLeft = intTempLeft & intTempRight;
                    }
                    else if (_Operator.Contains("&"))
                    {
                        // Plain bitwise and: 6 & 3 stores 2 in the local target.
                        VariableLocal[variableLine[0]] = intTempLeft & intTempRight;
                    }
                    else if (_Operator.Contains("|="))
                    {
                        // Compound or stores left | right, for example 12 | 3 = 15.
                        VariableLocal[variableLine[0]] = intTempLeft = intTempLeft | intTempRight;
                    }
                    else if (_Operator.Contains("|"))
                    {
                        // Plain bitwise or: 4 | 1 stores 5.
                        VariableLocal[variableLine[0]] = intTempLeft | intTempRight;
                    }
                    else if (_Operator.Contains("^="))
                    {
                        // Compound xor stores left ^ right, for example 12 ^ 10 = 6.
                        VariableLocal[variableLine[0]] = intTempLeft = intTempLeft ^ intTempRight;
                    }
                    else if (_Operator.Contains("^"))
                    {
                        // Plain xor: 5 ^ 1 stores 4. An operator matching none of these tests
                        // leaves the target unchanged.
                        VariableLocal[variableLine[0]] = intTempLeft ^ intTempRight;
                    }
                }
                //左辺はPermanか右辺はInteger
                else if (Permans.ContainsKey(variableLine[0]) && !_Operator.Contains("&&") && !_Operator.Contains("||"))
                {
                    
                    //左のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        // A Perman target reaches this branch only when it is not an int local and
                        // the operator contains no "&&" or "||". Perman logical statements
                        // therefore fall through to the string-based branch further down. Operands
                        // are resolved exactly as in the local branch.
                        intTempLeft = VariableLocal[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        var value = Ingames[variableLine[2]];
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        var value = Permans[variableLine[2]];
                        // A Perman operand is parsed with TryParse, so the text "7" becomes 7 and
                        // a non-number becomes 0.
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        intTempLeft = VariableIFLocal[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[4]))
                    {
                        intTempRight = VariableLocal[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        var value = Ingames[variableLine[4]];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        var value = Permans[variableLine[4]];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[4]))
                    {
                        intTempRight = VariableIFLocal[variableLine[4]];
                    }
                    // Perman values are strings, so every result is stored through ToString. For
                    // example, 3 << 2 is stored as "12".
                    if (_Operator.Contains(">>"))
                    {
                        Permans[variableLine[0]] = (intTempLeft >> intTempRight).ToString();
                        // Each write is followed by UpdatePerman with the name and the string just
                        // stored. The dictionary entry is set first, so the value read back for
                        // the call is the new one.
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                    else if (_Operator.Contains("<<"))
                    {
                        Permans[variableLine[0]] = (intTempLeft << intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                    else if (_Operator.Contains("&="))
                    {
                        // The compound and stores the same text as "&" would. For example, 12 & 10
                        // is stored as "8".
                        Permans[variableLine[0]] = (intTempLeft = intTempLeft & intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                    else if (_Operator.Contains("&"))
                    {
                        Permans[variableLine[0]] = (intTempLeft & intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                    else if (_Operator.Contains("|="))
                    {
                        // The compound or stores text such as "15" for 12 | 3, then passes it on
                        // to GlobalManager.
                        Permans[variableLine[0]] = (intTempLeft = intTempLeft | intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                    else if (_Operator.Contains("|"))
                    {
                        Permans[variableLine[0]] = (intTempLeft | intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                    else if (_Operator.Contains("^="))
                    {
                        Permans[variableLine[0]] = (intTempLeft = intTempLeft ^ intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                    else if (_Operator.Contains("^"))
                    {
                        // Plain xor stored as text, for example 5 ^ 1 as "4". With no matching
                        // operator, neither the store nor GlobalManager is touched.
                        Permans[variableLine[0]] = (intTempLeft ^ intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }

                }
                //左辺はIngameか右辺はInteger
                else if (Ingames.ContainsKey(variableLine[0]) && !_Operator.Contains("&&") && !_Operator.Contains("||"))
                {
                   
                    //左のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        // An Ingame target reaches here under the same rule as the Perman branch:
                        // no "&&" or "||" in the operator, and not already an int local or Perman
                        // taken above.
                        intTempLeft = VariableLocal[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        var value = Ingames[variableLine[2]];
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        var value = Permans[variableLine[2]];
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        intTempLeft = VariableIFLocal[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[4]))
                    {
                        intTempRight = VariableLocal[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        var value = Ingames[variableLine[4]];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        var value = Permans[variableLine[4]];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[4]))
                    {
                        intTempRight = VariableIFLocal[variableLine[4]];
                    }
                    // Ingame values are strings too, so results are stored with ToString, for
                    // example 8 >> 1 as "4".
                    if (_Operator.Contains(">>"))
                    {
                        Ingames[variableLine[0]] = (intTempLeft >> intTempRight).ToString();
                        // UpdateIngame receives the name and the freshly stored string after every
                        // integer result in this branch.
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                    else if (_Operator.Contains("<<"))
                    {
                        Ingames[variableLine[0]] = (intTempLeft << intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                    else if (_Operator.Contains("&="))
                    {
                        Ingames[variableLine[0]] = (intTempLeft = intTempLeft & intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                    else if (_Operator.Contains("&"))
                    {
                        Ingames[variableLine[0]] = (intTempLeft & intTempRight).ToString();
                        // Bitwise and for an Ingame target, for example 6 & 3 stored as "2" and
                        // then sent to GlobalManager.
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);

                    }
                    else if (_Operator.Contains("|="))
                    {
                        Ingames[variableLine[0]] = (intTempLeft = intTempLeft | intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                    else if (_Operator.Contains("|"))
                    {
                        Ingames[variableLine[0]] = (intTempLeft | intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                    else if (_Operator.Contains("^="))
                    {
                        Ingames[variableLine[0]] = (intTempLeft = intTempLeft ^ intTempRight).ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                    else if (_Operator.Contains("^"))
                    {
                        Ingames[variableLine[0]] = (intTempLeft ^ intTempRight).ToString();
                        // Plain xor for an Ingame target. An unmatched operator writes nothing and
                        // skips the GlobalManager call.
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                }
                //左辺はVariableIFLocalか右辺はInteger
                else if (VariableIFLocal.ContainsKey(variableLine[0]))
                {
                    //左のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        // This branch handles integer if-local targets that matched none of the
                        // branches above. Operand resolution follows the same store order.
                        intTempLeft = VariableLocal[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        var value = Ingames[variableLine[2]];
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        var value = Permans[variableLine[2]];
                        int.TryParse(value, out intTempLeft);
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        intTempLeft = VariableIFLocal[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(variableLine[4]))
                    {
                        intTempRight = VariableLocal[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        var value = Ingames[variableLine[4]];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        var value = Permans[variableLine[4]];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(variableLine[4]))
                    {
                        intTempRight = VariableIFLocal[variableLine[4]];
                    }
                    // The results stay integers in VariableIFLocal, with no string conversion and
                    // no GlobalManager call.
                    if (_Operator.Contains(">>"))
                    {
                        // The shift count is masked to five bits as in the local branch, so 16 >>
                        // 2 stores 4.
                        VariableIFLocal[variableLine[0]] = intTempLeft >> intTempRight;
                    }
                    else if (_Operator.Contains("<<"))
                    {
                        VariableIFLocal[variableLine[0]] = intTempLeft << intTempRight;
                    }
                    else if (_Operator.Contains("&="))
                    {
                        // The compound and stores left & right, for example 12 & 10 = 8, in the
                        // if-local target.
                        VariableIFLocal[variableLine[0]] = intTempLeft = intTempLeft & intTempRight;
                    }
                    else if (_Operator.Contains("&"))
                    {
                        VariableIFLocal[variableLine[0]] = intTempLeft & intTempRight;
                    }
                    else if (_Operator.Contains("|="))
                    {
                        VariableIFLocal[variableLine[0]] = intTempLeft = intTempLeft | intTempRight;
                    }
                    else if (_Operator.Contains("|"))
                    {
                        VariableIFLocal[variableLine[0]] = intTempLeft | intTempRight;
                    }
                    else if (_Operator.Contains("^="))
                    {
                        VariableIFLocal[variableLine[0]] = intTempLeft = intTempLeft ^ intTempRight;
                    }
                    else if (_Operator.Contains("^"))
                    {
                        // Plain xor for an if-local target, for example 5 ^ 1 = 4. An unmatched
                        // operator stores nothing.
                        VariableIFLocal[variableLine[0]] = intTempLeft ^ intTempRight;
                    }
                }


                ///=================================================================
                ///  論理演算
                ///=================================================================

                //左辺はLocalか右辺はtrue false
                else if (VariableLocalreplace.ContainsKey(variableLine[0]))
                {
                    //左のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[2]))
                    {
                        // This branch is reached when the target is not in VariableLocal or
                        // VariableIFLocal, and is not a Perman or Ingame paired with a non-logical
                        // operator. Its operands come from the string stores VariableLocalreplace
                        // and VariableIFLocalreplace in place of the integer ones. Nothing is
                        // parsed, so values are compared as text.
                        TempLeft = VariableLocalreplace[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Ingames[variableLine[2]];
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Permans[variableLine[2]];
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2]))
                    {
                        // The if-local string store is checked last and so overrides the other
                        // stores for the left operand.
                        TempLeft = VariableIFLocalreplace[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[4]))
                    {
                        TempRight = VariableLocalreplace[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        TempRight = Ingames[variableLine[4]];
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        TempRight = Permans[variableLine[4]];
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4]))
                    {
                        // For the right operand too, the VariableIFLocalreplace value wins
                        // whenever it holds the name.
                        TempRight = VariableIFLocalreplace[variableLine[4]];
                    }
                    // Only "&&" and "||" are handled in the string branches. Any other operator,
                    // such as "&", writes nothing here.
                    if (_Operator.Contains("&&"))
                    {
                        // Both operands must be identical text and the left must contain "true".
                        // "true" with "true" gives "true", and "true" with "false" gives "false".
                        // "false" with "false" also gives "false", because the left lacks "true".
                        if (TempLeft.Contains("true") && TempLeft == TempRight)
                        {
                            VariableLocalreplace[variableLine[0]] = "true";
                        }
                        else
                        {
                            VariableLocalreplace[variableLine[0]] = "false";
                        }
                    }
                    else if (_Operator.Contains("||"))
                    {
                        // Either operand containing the substring "true" is enough. "false" with
                        // "true" gives "true", while "false" with "false" or "1" with "0" gives
                        // "false".
                        if (TempLeft.Contains("true") || TempRight.Contains("true"))
                        {
                            VariableLocalreplace[variableLine[0]] = "true";
                        }
                        else
                        {
                            VariableLocalreplace[variableLine[0]] = "false";
                        }
                    }
                }
                //左辺はVariableか右辺はtrue false
                else if (Permans.ContainsKey(variableLine[0]))
                {
                    //左のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[2]))
                    {
                        // A Perman target gets here when its operator contains "&&" or "||", since
                        // other Perman operators were taken by the integer branch. A Perman name
                        // also held by VariableLocal, VariableIFLocal or VariableLocalreplace is
                        // handled by those branches first.
                        TempLeft = VariableLocalreplace[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Ingames[variableLine[2]];
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Permans[variableLine[2]];
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2]))
                    {
                        TempLeft = VariableIFLocalreplace[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[4]))
                    {
                        TempRight = VariableLocalreplace[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        TempRight = Ingames[variableLine[4]];
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        TempRight = Permans[variableLine[4]];
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4]))
                    {
                        TempRight = VariableIFLocalreplace[variableLine[4]];
                    }
                    // The same text rules as in the local logical branch apply. The stored result
                    // is always "true" or "false".
                    if (_Operator.Contains("&&"))
                    {
                        if (TempLeft.Contains("true") && TempLeft == TempRight)
                        {
                            Permans[variableLine[0]] = "true";
                            // UpdatePerman is called in both outcomes, so GlobalManager receives
                            // the value even when it did not change.
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                        }
                        else
                        {
                            Permans[variableLine[0]] = "false";
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                        }
                    }
                    else if (_Operator.Contains("||"))
                    {
                        // The or rule matches the local branch: for example, "false" with "true"
                        // stores "true" in the Perman.
                        if (TempLeft.Contains("true") || TempRight.Contains("true"))
                        {
                            Permans[variableLine[0]] = "true";
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                        }
                        else
                        {
                            Permans[variableLine[0]] = "false";
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                        }
                    }
                }
                //左辺はIngameか右辺はtrue false
                else if (Ingames.ContainsKey(variableLine[0]))
                {
                    //左のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[2]))
                    {
                        // An Ingame target with "&&" or "||" arrives here, provided no earlier
                        // branch held the name. The operands use the string stores as above.
                        TempLeft = VariableLocalreplace[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Ingames[variableLine[2]];
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Permans[variableLine[2]];
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2]))
                    {
                        TempLeft = VariableIFLocalreplace[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[4]))
                    {
                        TempRight = VariableLocalreplace[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        TempRight = Ingames[variableLine[4]];
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        TempRight = Permans[variableLine[4]];
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4]))
                    {
                        TempRight = VariableIFLocalreplace[variableLine[4]];
                    }
                    // The result is "true" or "false" text in the Ingame store, followed by
                    // UpdateIngame.
                    if (_Operator.Contains("&&"))
                    {
                        if (TempLeft.Contains("true") && TempLeft == TempRight)
                        {
                            Ingames[variableLine[0]] = "true";
                            // GlobalManager is updated after each logical write, in both the true
                            // and the false case.
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                        }
                        else
                        {
                            Ingames[variableLine[0]] = "false";
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                        }
                    }
                    else if (_Operator.Contains("||"))
                    {
                        if (TempLeft.Contains("true") || TempRight.Contains("true"))
                        {
                            Ingames[variableLine[0]] = "true";
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                        }
                        else
                        {
                            Ingames[variableLine[0]] = "false";
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                        }
                    }
                }
                //左辺はVariableIFLocalか右辺はtrue false
                else if (VariableIFLocalreplace.ContainsKey(variableLine[0]))
                {
                    //左のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[2]))
                    {
                        // This is the last branch of the chain, for string if-local targets. A
                        // name found in none of the checked stores matches no branch, and nothing
                        // is written.
                        TempLeft = VariableLocalreplace[variableLine[2]];
                    }
                    //左のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Ingames[variableLine[2]];
                    }
                    //左のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        TempLeft = Permans[variableLine[2]];
                    }
                    //左のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2]))
                    {
                        TempLeft = VariableIFLocalreplace[variableLine[2]];
                    }
                    //右のLocal変数を取る
                    if (VariableLocalreplace.ContainsKey(variableLine[4]))
                    {
                        TempRight = VariableLocalreplace[variableLine[4]];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(variableLine[4]))
                    {
                        TempRight = Ingames[variableLine[4]];
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(variableLine[4]))
                    {
                        TempRight = Permans[variableLine[4]];
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4]))
                    {
                        TempRight = VariableIFLocalreplace[variableLine[4]];
                    }
                    // There is no GlobalManager call here. The result stays in
                    // VariableIFLocalreplace only.
                    if (_Operator.Contains("&&"))
                    {
                        // The same and rule applies: identical texts with the left containing
                        // "true". For example, "true" with "true" stores "true".
                        if (TempLeft.Contains("true") && TempLeft == TempRight)
                        {
                            VariableIFLocalreplace[variableLine[0]] = "true";
                        }
                        else
                        {
                            VariableIFLocalreplace[variableLine[0]] = "false";
                        }
                    }
                    else if (_Operator.Contains("||"))
                    {
                        // The or rule is the same substring test: for example, "true" with
                        // anything stores "true".
                        if (TempLeft.Contains("true") || TempRight.Contains("true"))
                        {
                            VariableIFLocalreplace[variableLine[0]] = "true";
                        }
                        else
                        {
                            VariableIFLocalreplace[variableLine[0]] = "false";
                        }
                    }
                }
            }
            // This is the one-operand path. It uses the target at index 0 and the operand at index
            // 2, and needs no index 4. It is a separate test from the one above, but it tests the
            // opposite value, so only one path runs.
            if (!_OperatorS)
            {
                // Remove(0,1) drops the leading character, so "~x" gives "x". An empty token at
                // index 2 throws ArgumentOutOfRangeException.
                var TempRight = variableLine[2].Remove(0,1);
                // The operand starts at 0 here, with no transNum step. If the stripped token names
                // no variable, the result is ~0 = -1. For example, "~5" with no variable named "5"
                // stores -1.
                int intTempRight = 0;
                //左辺はLocalか右辺はInteger
                if (VariableLocal.ContainsKey(variableLine[0]))
                {
                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(TempRight))
                    {
                        // The same store order applies: local, Ingame, Perman, then if-local, with
                        // the last match winning.
                        intTempRight = VariableLocal[TempRight];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(TempRight))
                    {
                        var value = Ingames[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(TempRight))
                    {
                        var value = Permans[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(TempRight))
                    {
                        intTempRight = VariableIFLocal[TempRight];
                    }
                    // Only "~" is acted on, and any other operator leaves the target untouched. ~n
                    // equals -n-1, so an operand holding 5 gives -6.
                    if (_Operator.Contains("~"))
                    {
                        VariableLocal[variableLine[0]] = ~ intTempRight;
                    }
                }
                //左辺はPermanか右辺はInteger
                else if (Permans.ContainsKey(variableLine[0]))
                {
                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(TempRight))
                    {
                        intTempRight = VariableLocal[TempRight];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(TempRight))
                    {
                        var value = Ingames[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(TempRight))
                    {
                        var value = Permans[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(TempRight))
                    {
                        intTempRight = VariableIFLocal[TempRight];
                    }
                    // For a Perman target, "~" stores text: an operand of 0 becomes "-1".
                    if (_Operator.Contains("~"))
                    {
                        Permans[variableLine[0]] = (~intTempRight).ToString();
                        // The new Perman string is passed on to GlobalManager, as in the
                        // two-operand path.
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]);
                    }
                }
                //左辺はIngameか右辺はInteger
                else if (Ingames.ContainsKey(variableLine[0]))
                {

                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(TempRight))
                    {
                        intTempRight = VariableLocal[TempRight];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(TempRight))
                    {
                        var value = Ingames[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(TempRight))
                    {
                        var value = Permans[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(TempRight))
                    {
                        intTempRight = VariableIFLocal[TempRight];
                    }
                    // For an Ingame target the result is stored as text too, for example "-6" for
                    // an operand of 5.
                    if (_Operator.Contains("~"))
                    {
                        Ingames[variableLine[0]] = (~intTempRight).ToString();
                        // UpdateIngame receives the name and the new string.
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]);
                    }
                }
                //左辺はVariableIFLocalか右辺はInteger
                else if (VariableIFLocal.ContainsKey(variableLine[0]))
                {
                    //右のLocal変数を取る
                    if (VariableLocal.ContainsKey(TempRight))
                    {
                        intTempRight = VariableLocal[TempRight];
                    }
                    //右のIngame変数を取る
                    if (Ingames.ContainsKey(TempRight))
                    {
                        var value = Ingames[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のPerman変数を取る
                    if (Permans.ContainsKey(TempRight))
                    {
                        var value = Permans[TempRight];
                        int.TryParse(value, out intTempRight);
                    }
                    //右のif Local変数[変数]を取る
                    if (VariableIFLocal.ContainsKey(TempRight))
                    {
                        intTempRight = VariableIFLocal[TempRight];
                    }
                    if (_Operator.Contains("~"))
                    {
                        // If-local targets keep integers. Targets found only in the string stores
                        // match no branch in this path, and nothing is stored.
                        VariableIFLocal[variableLine[0]] = ~intTempRight;
                    }
                }
            }
        }

        /// <summary>
        /// Measures the if block starting at _nowViewLine, runs it through RunIfMethod, and
        /// advances the read position. The block is gathered only while runingIfscript is true.
        /// This method clears that flag, so later calls pass a length of 0 unless the flag is set
        /// again.
        /// </summary>
        private void GetIfRange(int _nowViewLine)
        {
            // The line is split on splitLinefeedn, and its first piece on splitLinefeedr. This
            // refreshes the shared labelLine and variableLine for whatever code reads them next.
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            variableLine = labelLine[0].Split(splitLinefeedr[0]);


            // countLeft and countRight accumulate brace counts over all copied lines.
            int countLeft = 0;
            int countRight = 0;
            // t is both the number of lines copied so far and the offset of the next line to read.
            int t = 0;
            // subElse counts the copied lines that contain "\text", one per line.
            int subElse = 0;
            bool stop = false;
            //起動状態１回目している。
            if (runingIfscript)
            {

                //次の行がなくなる又はcountLeftさすcountRight
                while (!stop)
                {
                    // Lines are read relative to _nowViewLine. If the braces never balance, t runs
                    // past the end of activescriptLine and the indexing throws.
                    var n = activescriptLine[_nowViewLine + t];
                    // CountChar's count of '{' in the line is added to the running total.
                    int rescountLeft = CountChar(n, '{');
                    countLeft += rescountLeft;

                    // CountChar's count of '}' is added in the same way. Stopping depends only on
                    // the two totals, not on brace order.
                    int rescountRight = CountChar(n, '}');
                    countRight += rescountRight;

                    //if範囲に \\textの計測行数
                    if (n.Contains("\\text"))
                    {
                        // Each line adds one however many times "\text" appears in it. The total
                        // is added to currentLine when the block is skipped.
                        subElse++;
                    }

                    // Inserting at index t puts the copied lines at the front of ifscriptLine in
                    // source order, ahead of any entries it already held.
                    ifscriptLine.Insert(t, n); ;
                    // t advances after every copied line, including the one that balances the
                    // braces, so it ends as the full block length.
                    t++;
                    //セットアップするたび、範囲を起こした。
                    if (countLeft > 0 && countLeft == countRight)
                    {
                        // The loop stops only once at least one '{' has been seen, so lines before
                        // the opening brace are copied too. For example, one line with '{', one
                        // containing "\text" and one with '}' give t = 3 and subElse = 1. A line
                        // holding both braces stops at t = 1.
                        stop = true;
                    }
                }

                // Clearing the flag makes the next call skip collection, leaving t and subElse at
                // 0.
                runingIfscript = false;
            }

            // RunIfMethod is given the shared nowViewLine field and the block length t. On a call
            // without collection t is 0.
            RunIfMethod(nowViewLine, t);

            //if 文の終了判定
            if (IfStartCheck)
            {
                // With IfStartCheck true, the position moves forward one line, into the block, and
                // elStopSE is set.
                nowViewLine++;
                elStopSE = true;
            }
            else if (!IfStartCheck)
            {
                // Otherwise the whole block is jumped. After a fresh collection of 3 lines,
                // nowViewLine grows by 3 and currentLine by subElse. On a call that skipped
                // collection, both additions are 0 and the position stays put.
                nowViewLine = nowViewLine + t;
                currentLine += subElse;
            }

        }

    }
}
