/*
 * Parses GS1 Data Matrix scanner output into an ordered list of AI fields, and offers dictionary
 * and HRI views of the result plus mod-10 check-digit tests. Parse first normalises the text: it
 * trims it, removes a leading "]d2" or "]C1" and turns escaped group-separator spellings into the
 * real 0x1D character. Text that starts with "(" goes to the HRI parser; anything else goes to the
 * raw parser, which walks the string AI by AI. Both parsers read lengths from the shared AiSpecs
 * table. The Try variants turn any exception into an error message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace ICRSystem
{
    /// <summary>
    /// GS1 Data Matrix 解析后的结构化结果。
    /// </summary>
    public sealed class Gs1DataMatrixCode
    {
        public string RawInput { get; private set; }
        public string NormalizedRaw { get; private set; }
        public List<Gs1AiField> Fields { get; private set; }

        public string Sscc { get { return GetValue("00"); } }
        /// <summary>
        /// Null when no AI 00 field exists; otherwise the first 00 value must be 18 digits whose
        /// last digit matches the GS1 mod-10 check.
        /// </summary>
        public bool? IsSsccCheckDigitValid
        {
            get { return string.IsNullOrEmpty(Sscc) ? (bool?)null : BarcodeParsing.IsSscc18Valid(Sscc); }
        }
        public string Gtin14 { get { return GetValue("01"); } }
        public string SerialNumber { get { return GetValue("21"); } }
        public string CryptoKey { get { return GetValue("91"); } }
        public string CryptoCode { get { return GetValue("92"); } }

        internal Gs1DataMatrixCode(string rawInput, string normalizedRaw, List<Gs1AiField> fields)
        {
            RawInput = rawInput;
            NormalizedRaw = normalizedRaw;
            // A null list becomes empty, so GetValue, ToDictionary and ToHriString can loop over
            // Fields without a null check.
            Fields = fields ?? new List<Gs1AiField>();
        }

        /// <summary>
        /// 输出 AI -> 值 字典，只包含外部业务系统可直接使用的核心字段。
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            var map = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var field in Fields)
            {
                // Fields outside OutputAiSet, such as 10, 11 or unknown HRI AIs, are dropped. If
                // an AI repeats, the later value overwrites the earlier one, whereas GetValue
                // returns the first.
                if (!OutputAiSet.Contains(field.Ai)) continue;
                map[field.Ai] = field.Value;
            }
            return map;
        }

        /// <summary>
        /// 转为人类可读格式：(00)385012536942860340(91)abcd(92)xxxx
        /// </summary>
        public string ToHriString()
        {
            var sb = new StringBuilder();
            // Every field is written in list order, including unknown AIs. No group separator is
            // put back, because the brackets mark each field boundary.
            foreach (var field in Fields)
            {
                sb.Append("(");
                sb.Append(field.Ai);
                sb.Append(")");
                sb.Append(field.Value);
            }
            return sb.ToString();
        }

        private static readonly HashSet<string> OutputAiSet = new HashSet<string>(StringComparer.Ordinal)
        {
            "00", "01", "21", "91", "92"
        };

        private string GetValue(string ai)
        {
            foreach (var field in Fields)
            {
                if (field.Ai == ai) return field.Value;
            }
            return null;
        }

        public override string ToString()
        {
            return ToHriString();
        }
    }

    public sealed class Gs1AiField
    {
        public string Ai { get; private set; }
        public string Name { get; private set; }
        public string Value { get; private set; }

        public Gs1AiField(string ai, string name, string value)
        {
            Ai = ai;
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// Length is the exact length for fixed-length AIs and the maximum length for variable-length
    /// ones.
    /// </summary>
    internal sealed class AiSpec
    {
        public string Ai { get; private set; }
        public int Length { get; private set; }
        public bool IsVariableLength { get; private set; }
        public string Name { get; private set; }

        public AiSpec(string ai, int length, bool isVariableLength, string name)
        {
            Ai = ai;
            Length = length;
            IsVariableLength = isVariableLength;
            Name = name;
        }
    }

    /// <summary>
    /// 仅用于条码识别与 GS1 AI 解析的纯业务类，不依赖 UI / COM / HTTP。
    /// </summary>
    public static class BarcodeParsing
    {
        public const char GroupSeparator = (char)0x1D;

        /// <summary>
        /// 解析扫码头输出的 GS1 Data Matrix 原始字符串。
        /// </summary>
        public static Gs1DataMatrixCode Parse(string input)
        {
            // Null, empty and whitespace-only input all raise ArgumentException before
            // normalisation, so NormalizeInput never receives null from here.
            if (string.IsNullOrWhiteSpace(input))
                throw new ArgumentException("码值不能为空。", "input");

            string raw = input;
            string cleaned = NormalizeInput(input);

            List<Gs1AiField> fields;
            // The choice depends only on the first character after normalisation, so a leading
            // symbology prefix has to be removed first.
            if (cleaned.StartsWith("(", StringComparison.Ordinal))
                fields = ParseHriFields(cleaned);
            else
                fields = ParseRawFields(cleaned);

            return new Gs1DataMatrixCode(raw, cleaned, fields);
        }

        /// <summary>
        /// 直接输出 AI -> 值 字典。
        /// 例如：{ "00": "...", "01": "...", "21": "...", "91": "...", "92": "..." }
        /// </summary>
        public static Dictionary<string, string> ParseToDictionary(string input)
        {
            return Parse(input).ToDictionary();
        }

        /// <summary>
        /// 安全解析：不抛异常，便于 UI 层直接显示错误提示。
        /// </summary>
        public static bool TryParseToDictionary(string input, out Dictionary<string, string> result, out string error)
        {
            // Both outputs are set before the try block, so a failed parse leaves result null and
            // error set to the exception message.
            result = null;
            error = null;
            try
            {
                result = ParseToDictionary(input);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 安全解析结构化结果。
        /// </summary>
        public static bool TryParse(string input, out Gs1DataMatrixCode code, out string error)
        {
            // Same pattern as TryParseToDictionary: code is null whenever false is returned.
            code = null;
            error = null;
            try
            {
                code = Parse(input);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 兼容不同扫码器对 GS/FNC1 的转义输出。
        /// </summary>
        public static string NormalizeInput(string input)
        {
            // The prefix is checked only after trimming and is removed only once. Replacements are
            // exact, case-sensitive text matches, so the table lists the upper- and lower-case hex
            // spellings separately.
            string s = input.Trim();

            // 一些扫码器/DataMatrix 可能带有 GS1 / FNC1 conformance prefix。
            if (s.StartsWith("]d2", StringComparison.Ordinal) || s.StartsWith("]C1", StringComparison.Ordinal))
                s = s.Substring(3);

            string gs = GroupSeparator.ToString();
            s = s
                .Replace("\\u001d", gs)
                .Replace("\\u001D", gs)
                .Replace("\\x1d", gs)
                .Replace("\\x1D", gs)
                .Replace("<GS>", gs)
                .Replace("[GS]", gs)
                .Replace("{GS}", gs)
                .Replace("\\u003d", "=")
                .Replace("\\u003D", "=");

            return s;
        }

        private static List<Gs1AiField> ParseRawFields(string s)
        {
            var result = new List<Gs1AiField>();
            int pos = 0;

            while (pos < s.Length)
            {
                // 已经在字段之间主动跳过 GS。
                if (s[pos] == GroupSeparator)
                {
                    pos++;
                    continue;
                }

                AiSpec spec;
                if (!TryReadAi(s, pos, out spec))
                {
                    // The error context shows at most 24 characters from the failing position,
                    // with separators made visible as <GS>.
                    string context = s.Substring(pos, Math.Min(24, s.Length - pos));
                    throw new FormatException("无法识别 AI，位置：" + pos + "，附近内容：" + ToVisibleGsString(context));
                }

                pos += spec.Ai.Length;

                string value;
                if (!spec.IsVariableLength)
                {
                    if (pos + spec.Length > s.Length)
                        throw new FormatException("AI " + spec.Ai + " 长度不足，应为 " + spec.Length + " 位。");

                    // Example: for "01" + "00000000000017" + "21ABC" + GS + "91XY", AI 01 takes
                    // exactly 14 characters and moves pos from 2 to 16.
                    value = s.Substring(pos, spec.Length);
                    pos += spec.Length;
                }
                else
                {
                    // Continuing the example, AI 21 starts at 18 and the separator is at 21, so
                    // len is 3 and the value is "ABC". Then pos becomes 22, and "91XY" yields "XY"
                    // because the value runs to the end of the string. A separator directly after
                    // an AI gives an empty value.
                    int sepPos = s.IndexOf(GroupSeparator, pos);
                    int valueEnd = sepPos >= 0 ? sepPos : s.Length;
                    int len = valueEnd - pos;

                    if (len > spec.Length)
                        throw new FormatException("AI " + spec.Ai + " 字段长度超过最大允许长度 " + spec.Length + "，可能缺少 GS/FNC1 分隔符。");

                    value = s.Substring(pos, len);
                    pos = sepPos >= 0 ? sepPos + 1 : valueEnd;
                }

                result.Add(new Gs1AiField(spec.Ai, spec.Name, value));
            }

            return result;
        }

        // (00)/(01)/(91) 类 HRI 输出，用于兼容扫码器直接回显。
        private static List<Gs1AiField> ParseHriFields(string s)
        {
            var result = new List<Gs1AiField>();
            // Only brackets holding two to four digits count as AIs. Each value runs from the end
            // of one bracket to the start of the next, so any separator characters inside that
            // span stay in the value and count toward its length.
            var matches = Regex.Matches(s, @"\((\d{2,4})\)");
            if (matches.Count == 0)
                throw new FormatException("未找到 HRI AI 字段。");

            for (int i = 0; i < matches.Count; i++)
            {
                Match m = matches[i];
                string ai = m.Groups[1].Value;
                int valueStart = m.Index + m.Length;
                int valueEnd = i + 1 < matches.Count ? matches[i + 1].Index : s.Length;
                string value = s.Substring(valueStart, valueEnd - valueStart);

                AiSpec spec;
                // An AI missing from AiSpecs is kept with the name "Unknown" and is not checked
                // for length.
                if (!AiSpecs.TryGetValue(ai, out spec))
                {
                    // HRI 扫描结果存在但本地不认识 AI，仍然先返回原始值。
                    result.Add(new Gs1AiField(ai, "Unknown", value));
                    continue;
                }

                if (!spec.IsVariableLength && value.Length != spec.Length)
                    throw new FormatException("AI " + ai + " 长度不正确，应为 " + spec.Length + " 位，实际为 " + value.Length + " 位。");

                if (spec.IsVariableLength && value.Length > spec.Length)
                    throw new FormatException("AI " + ai + " 长度超过最大允许长度 " + spec.Length + "。");

                result.Add(new Gs1AiField(ai, spec.Name, value));
            }

            return result;
        }

        // 先尝试匹配 4/3/2 位 AI。
        private static bool TryReadAi(string s, int pos, out AiSpec spec)
        {
            spec = null;
            // Longer AIs are tried before shorter ones. With the current table, whose keys are all
            // two digits, only the two-character attempt can succeed. When fewer than four
            // characters remain, the longer attempts are skipped rather than raising an error.
            for (int len = 4; len >= 2; len--)
            {
                if (pos + len > s.Length) continue;
                string ai = s.Substring(pos, len);
                if (AiSpecs.TryGetValue(ai, out spec)) return true;
            }
            return false;
        }

        public static bool IsSscc18Valid(string sscc)  { return IsGs1Mod10CheckDigitValid(sscc, 18); }
        public static bool IsGtin14Valid(string gtin14) { return IsGs1Mod10CheckDigitValid(gtin14, 14); }

        private static bool IsGs1Mod10CheckDigitValid(string value, int expectedLength)
        {
            // Non-digit characters and a wrong length both return false rather than throwing.
            if (string.IsNullOrEmpty(value) || value.Length != expectedLength) return false;
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] < '0' || value[i] > '9') return false;
            }

            int sum = 0;
            bool multiplyBy3 = true;
            // Weights alternate 3,1,3,… starting from the digit just left of the check digit.
            // Example: for GTIN "00000000000017", only the digit '1' has a nonzero value; it gets
            // weight 3, so the sum is 3 and the check digit is (10-3)%10 = 7, which matches.
            for (int i = value.Length - 2; i >= 0; i--)
            {
                int digit = value[i] - '0';
                sum += multiplyBy3 ? digit * 3 : digit;
                multiplyBy3 = !multiplyBy3;
            }

            // The outer % 10 maps a sum that is already a multiple of ten to check digit 0 instead
            // of 10.
            int checkDigit = (10 - sum % 10) % 10;
            int actual = value[value.Length - 1] - '0';
            return checkDigit == actual;
        }

        public static string ToVisibleGsString(string value)
        {
            if (value == null) return null;
            // Used for error text, so separator positions can be seen in messages.
            return value.Replace(GroupSeparator.ToString(), "<GS>");
        }

        private static Dictionary<string, AiSpec> CreateAiSpecs()
        {
            var dict = new Dictionary<string, AiSpec>(StringComparer.Ordinal);

            Add(dict, new AiSpec("00", 18, false, "SSCC"));
            Add(dict, new AiSpec("01", 14, false, "GTIN"));
            Add(dict, new AiSpec("10", 20, true, "Batch or Lot Number"));
            Add(dict, new AiSpec("11", 6, false, "Production Date YYMMDD"));
            Add(dict, new AiSpec("15", 6, false, "Best Before Date YYMMDD"));
            Add(dict, new AiSpec("17", 6, false, "Expiration Date YYMMDD"));
            Add(dict, new AiSpec("21", 20, true, "Serial Number"));

            // 公司内部/内部约定字段：91..99
            for (int ai = 91; ai <= 99; ai++)
            {
                // AIs 91 to 99 share one spec: variable length up to 90 characters. This is wider
                // than the 20 allowed for AIs 10 and 21.
                Add(dict, new AiSpec(ai.ToString(), 90, true, "Company Internal Information"));
            }

            return dict;
        }

        private static void Add(Dictionary<string, AiSpec> dict, AiSpec spec)
        {
            // Uses the indexer rather than Dictionary.Add, so a repeated AI replaces the earlier
            // spec instead of throwing.
            dict[spec.Ai] = spec;
        }

        /// <summary>
        /// Built once when the type is initialised. It is shared and read-only after that, since
        /// Add is only called from CreateAiSpecs.
        /// </summary>
        private static readonly Dictionary<string, AiSpec> AiSpecs = CreateAiSpecs();
    }
}
