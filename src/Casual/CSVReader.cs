/*
 * Parses a CSV text resource into rows of string fields. It handles double-quoted fields,
 * including doubled quotes and line breaks inside them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Casual {
	public class CSVReader {

		// 仕様メモ：
		// ・カンマ区切り
		// ・ダブルクォーテーション囲い可能
		// ・囲い中の改行可能
		// ・指示が無い限り前後のスペースなどの空白を削除する
		public static List<List<string>> ReadCsv(string pathStr) {
			var result = new List<List<string>>();
			var record = new List<string>();

		    // If loading fails, the exception from Instantiate is logged and an empty result is
		    // returned.
		    var loadedObject = Resources.Load (pathStr, typeof(TextAsset));
		    TextAsset asset;
		    try {
		        asset = (TextAsset)UnityEngine.Object.Instantiate (loadedObject);
		    } catch (System.Exception e) {
		        Debug.LogException (e);
		        return result;
		    }

		    var text = asset.text;

			// Trimming the outer CR and LF prevents a trailing empty row. An empty file still
			// yields one row holding one empty field.
			text = text.Trim('\r', '\n');
			var len = text.Length;
			var pos = 0;

			var endPos = 0;
			var col = string.Empty;
			while(true) {
				// 行頭にスペースやタブがあれば飛ばす
				while((pos < len) && ((text[pos] == ' ') || (text[pos] == '\t'))) {
					pos++;
				}

				if((pos < len) && (text[pos] == '"')) {
					// 閉じのダブルクォーテーションを見つける
					endPos = pos;
					while(true) {
						endPos = text.IndexOf('"', endPos + 1);
						if(endPos < 0) {
							// 見つからなければエラー
							throw new UnityException("\"が不正");
						}
						
						// 連続したダブルクォーテーションでなければ終了
						if(((endPos + 1) == len) || (text[endPos + 1] != '"')) {
							break;
						} else {
							endPos++;
						}
					}
					
					// 見つかった閉じのダブルクォーテーションまでを切り出す
					col = text.Substring(pos, endPos - pos + 1);

					// 囲いを外し、「""」を「"」に置き換える
					col = col.Substring(1, col.Length - 2).Replace("\"\"", "\"");

					endPos++;
					
					// 次の区切りまで飛ばす
                    while ((endPos < len) && ((text[endPos] != ',') && (text[endPos] != '\n'))) {
                        endPos++;
                    }
				} else {
					// 次の区切りまでを取得する
                    endPos = pos;
                    while ((endPos < len) && ((text[endPos] != ',') && (text[endPos] != '\n'))) {
                        endPos++;
                    }
					
					col = text.Substring(pos, endPos - pos);
					// TrimEnd removes trailing spaces and the '\r' of CRLF line ends. Quoted
					// fields are not trimmed this way.
					col = col.TrimEnd();
				}
				
				record.Add(col);
				
				if ((endPos >= len) || text[endPos] == '\n') {
					result.Add(record);
					record = new List<string>(record.Count);
					if(endPos >= len) {
						break;
					}
				}
				pos = endPos + 1;
			}

			return result;
		}
	}
}
