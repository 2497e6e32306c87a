/*
 * Provides two string tokenizers. Tokenizer splits the whole source at construction with
 * String.Split and walks the parts with a cursor. It skips the empty parts that adjacent or
 * trailing delimiters create, and it tracks how much of the source has been consumed so the rest
 * can be read back. TokenizerWithDelims splits the source into runs of non-delimiter characters
 * and single delimiter characters. It hands them out by removing each one from the front of its
 * list.
 */
using System;
using System.Collections;

namespace SimMan
{
    public class SupportClass
    {
        /// <summary>
        /// Splits a string into tokens separated by the given delimiters, skipping empty tokens.
        /// </summary>
        public class Tokenizer
        {
            /// <summary>
            /// Holds every Split result, empty strings included, and currPos indexes the next part
            /// to hand out.
            /// </summary>
            private ArrayList elements;
            private string source;
            private int currPos;
            /// <summary>
            /// Counts source characters consumed, adding one delimiter after each part.
            /// </summary>
            private int currSourcePos;
            /// <summary>
            /// nrEmptyStrings counts all empty parts, and nrEmptyStringsRead counts those already
            /// passed.
            /// </summary>
            private int nrEmptyStrings;
            private int nrEmptyStringsRead;

            //default delimiters: whitespace
            private string delimiters = " \t\n\r";

            /// <summary>
            /// A null source throws here, unlike in the two-argument constructor.
            /// </summary>
            public Tokenizer(string source)
            {
                this.elements = new ArrayList();
                this.elements.AddRange(source.Split(this.delimiters.ToCharArray()));
                this.CountEmptyStrings();
                this.source = source;
            }

            /// <summary>
            /// A null source gives a tokenizer with no tokens and an empty unparsed source.
            /// </summary>
            public Tokenizer(string source, string delimiters)
            {
                if (source != null)
                {
                    this.elements = new ArrayList();
                    // Each character is a separate delimiter, so ", " splits on commas and on
                    // spaces.
                    this.delimiters = delimiters;
                    this.elements.AddRange(source.Split(this.delimiters.ToCharArray()));
                    this.CountEmptyStrings();
                    this.source = source;
                    return;
                }
                this.source = "";
                this.elements = new ArrayList();
            }

            public int Count
            {
                get
                {
                    // Adds back the empty strings already passed, so only the empty strings still
                    // ahead are discounted.
                    return this.elements.Count - this.currPos - this.nrEmptyStrings + this.nrEmptyStringsRead;
                }
            }

            /// <summary>
            /// Uses the same sum as Count. For "a,,b" split on ",", the parts are {"a","","b"} with
            /// one empty part, which gives 2 tokens.
            /// </summary>
            public bool HasMoreTokens()
            {
                return (this.elements.Count - this.currPos - this.nrEmptyStrings + this.nrEmptyStringsRead) > 0;
            }

            /// <summary>
            /// Unlike NextToken, an empty part comes back as " " instead of being skipped, and it
            /// still counts as read so that Count stays consistent. Past the last part it throws.
            /// </summary>
            public string NextLine()
            {
                if (this.currPos >= this.elements.Count)
                {
                    throw new Exception();
                }
                string line = (string)this.elements[this.currPos];
                this.currPos++;
                // The +1 stands for the delimiter after the part. For the last part this goes one
                // past the source length, which getUnparsedSource limits with Math.Min.
                this.currSourcePos += line.Length + 1;
                if (line == string.Empty)
                {
                    line = " ";
                    this.nrEmptyStringsRead++;
                }
                return line;
            }

            /// <summary>
            /// The recursive call skips runs of empty parts. If only empty parts remain, it reaches
            /// the end and throws, so for "a," a second call throws.
            /// </summary>
            public string NextToken()
            {
                if (this.currPos >= this.elements.Count)
                {
                    throw new Exception();
                }
                string token = (string)this.elements[this.currPos];
                this.currPos++;
                this.currSourcePos += token.Length + 1;
                if (token == string.Empty)
                {
                    //skip empty tokens
                    this.nrEmptyStringsRead++;
                    return this.NextToken();
                }
                return token;
            }

            /// <summary>
            /// Called once by each constructor that splits a source, so the total of empty parts
            /// never changes afterwards.
            /// </summary>
            private void CountEmptyStrings()
            {
                for (int i = 0; i < this.elements.Count; i++)
                {
                    if ((string)this.elements[i] == "")
                    {
                        this.nrEmptyStrings++;
                    }
                }
            }

            /// <summary>
            /// For source "a b c", after one NextToken the position is 2, so this returns "b c".
            /// </summary>
            public string getUnparsedSource()
            {
                return this.source.Substring(Math.Min(this.currSourcePos, this.source.Length));
            }
        }

        /// <summary>
        /// Splits a string into tokens, returning each delimiter as a token of its own.
        /// </summary>
        public class TokenizerWithDelims
        {
            private ArrayList elements;
            private string source;
            private char[] delimitersArray;

            //default delimiters: whitespace
            private string delimiters = " \t\n\r";

            /// <summary>
            /// For "a+bc-d" with delimiters "+-", the tokens are {"a","+","bc","-","d"}. Each
            /// delimiter becomes its own token, consecutive delimiters included, and no empty
            /// tokens are made. A null source throws.
            /// </summary>
            public TokenizerWithDelims(string source, string delimiters)
            {
                this.elements = new ArrayList();
                this.delimiters = delimiters;
                this.delimitersArray = delimiters.ToCharArray();
                this.source = source;

                for (int i = 0; i < source.Length; i++)
                {
                    bool isDelimiter = false;
                    for (int j = 0; j < this.delimitersArray.Length; j++)
                    {
                        if (source[i] == this.delimitersArray[j])
                        {
                            isDelimiter = true;
                        }
                    }

                    if (isDelimiter)
                    {
                        this.elements.Add(source[i].ToString());
                    }
                    else
                    {
                        //collect characters up to the next delimiter
                        string token = "";
                        while (!isDelimiter && i < source.Length)
                        {
                            token += source[i].ToString();
                            i++;
                            // Stepping i back one means the outer loop's i++ lands on the
                            // delimiter, which the next pass emits as its own token.
                            if (i < source.Length && delimiters.IndexOf(source[i]) != -1)
                            {
                                isDelimiter = true;
                                i--;
                            }
                        }
                        this.elements.Add(token);
                    }
                }
                this.source = source;
            }

            /// <summary>
            /// Counts only the tokens not yet handed out, because NextToken removes each one.
            /// </summary>
            public int Count
            {
                get
                {
                    return this.elements.Count;
                }
            }

            public bool HasMoreTokens()
            {
                return this.elements.Count > 0;
            }

            public string NextToken()
            {
                if (!this.HasMoreTokens())
                {
                    throw new Exception();
                }
                string token = (string)this.elements[0];
                // Taking from the front shifts every remaining element down by one.
                this.elements.RemoveAt(0);
                return token;
            }
        }
    }
}
