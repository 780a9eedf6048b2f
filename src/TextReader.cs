/*
 * Loads a text resource into a key-to-value table; Get returns the key itself when no entry
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TextReader
{
  private Dictionary<string, string> dict;

  public TextReader(string file, string splitter = "\t", bool replaceNewLine = true)
  {
    dict = new Dictionary<string, string>();

    var textAsset = Resources.Load(file) as TextAsset;
    foreach (string line in textAsset.text.Split(new string[] { "\r\n", "\n" },
                                                 StringSplitOptions.RemoveEmptyEntries))
    {
      // Only lines with exactly two non-empty fields become entries. Repeated splitters collapse
      // because empty fields are dropped, and a repeated key makes Dictionary.Add throw.
      var commaSplitted = line.Split(new string[] { splitter },
                                     StringSplitOptions.RemoveEmptyEntries);
      if (commaSplitted.Length == 2)
      {
        if (replaceNewLine)
        {
          // Literal backslash-n sequences become real line breaks in both keys and values, so
          // lookups must use the converted key.
          commaSplitted[0] = commaSplitted[0].Replace("\\n", "\n");
          commaSplitted[1] = commaSplitted[1].Replace("\\n", "\n");
        }
        dict.Add(commaSplitted[0], commaSplitted[1]);
      }
    }
  }

  public string Get(string key)
  {
    if (dict.ContainsKey(key))
    {
      return dict[key];
    }
    return key;
  }
}
