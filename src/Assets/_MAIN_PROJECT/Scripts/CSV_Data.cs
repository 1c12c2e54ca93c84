/*
 ******************** CSV DATA LOADER **********************    
******************************************************              

   usage steps:
   1. component requires TEXT file as source !!! ( just add CSV file as text on component to read it )
   2. class will handle datasets into VIEW in script
   3. there are lots of assumtions inside class

   */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a CSV text asset into one dataset per column. ParseDataset picks a mode from read_dataset,
/// and only mode 1 does any work, through ParseWithDatanameOnly. That method reads the first line
/// as headers and makes one coDataset per column. It then hands each later line to RazdeliCepanice,
/// which writes every cell into its column's datas array at that line's row slot. coVIEW holds the
/// result, and has_view turns true only after a parse finishes.
/// </summary>
[Serializable]
public class coVIEW {
       public string name;
       public int cells;
       public int rows;
       public List<coDataset> dataROW;

       public coVIEW() {
              dataROW = new List<coDataset>();
       }
}

[Serializable]
public class coDataset {
       public string name;
       public string tip;
       public string[] datas;
}

[Serializable]
public class CSV_Data : MonoBehaviour {
       public TextAsset CSV_Asset;
       public coVIEW view;
       public string[] read_directions;
       public int read_direction;
       public string[] read_datasets;
       public int read_dataset;
       /// <summary>
       /// When true, column 0 of every line is a row key: it makes no dataset and its cells are
       /// never stored.
       /// </summary>
       public bool first_is_key;
       public bool has_view;
       public int cur_view;
       /// <summary>
       /// When true, empty or single-space cells are stored as the text "NULL" instead of as they
       /// are.
       /// </summary>
       public bool replace_with_null;

       public CSV_Data() {
              view = new coVIEW();
              read_directions = new string[]{"cell", "row"};
              read_datasets = new string[]{"none", "dataname", "dataname+type"};
              first_is_key = true;
              replace_with_null = true;
       }

       public virtual void Start() {
       }

       public virtual void Update() {
       }

       /// <summary>
       /// Only index 1 ("dataname" in read_datasets) parses; 0, 2 and any other value leave view
       /// unchanged.
       /// </summary>
       public virtual void ParseDataset() {
              switch (read_dataset) {
              case 0:
                     break;
              case 1:
                     ParseWithDatanameOnly();
                     break;
              case 2:
                     break;
              default :
                     break;
              }
       }

       public virtual void ParseWithDatanameOnly() {
              int q = 0;
              // Trailing line breaks are trimmed first so a final newline adds no empty row; both
              // CRLF and LF endings split lines.
              string[] rows = CSV_Asset.text.TrimEnd('\r', '\n').Split(new[]{"\r\n", "\n"}, StringSplitOptions.None);
              // Fields are split on every comma, with no handling of quotes.
              string[] cells = rows[0].Split(new[]{","}, StringSplitOptions.None);
              view = new coVIEW();
              view.name = CSV_Asset.name;
              view.cells = cells.Length - 1;
              // Counts data lines only, header excluded, and sizes every datas array: a header
              // plus 3 lines gives 3 slots.
              view.rows = rows.Length - 1;
              if (view.dataROW != null) {
                     view.dataROW.Clear();
              }
              Debug.Log("---------------------------- Generating KEY Lists");
              for (int t = 0; t < cells.Length; t++) {
                     if ((t == 0)&&(first_is_key)) {
                            continue;
                     }

                     if (first_is_key) {
                            q = t - 1;
                     }
                     else {
                            q = t;
                     }
                     // q is always the index just appended, so the next line replaces that same
                     // entry.
                     view.dataROW.Add(new coDataset());
                     view.dataROW[q] = new coDataset();
                     view.dataROW[q].name = cells[t];
                     view.dataROW[q].tip = "String";
                     view.dataROW[q].datas = new string[view.rows];
                     Debug.Log("entering KEY [" + q + "]: "+cells[t]);
              }
              Debug.Log("---------------------------- KEY Lists Generated");
              for (int g = 0; g < rows.Length; g++) {
                     if (g == 0) {
                            //preciji red uek je spremljen kao kljucevi
                            continue;
                     }
                     string[] rowels = rows[g].Split(new[]{","}, StringSplitOptions.None);
                     RazdeliCepanice(rowels, g);
              }

              has_view = true;
       }

       public virtual void RazdeliCepanice(string[] cep, int to) {
              string debuggy = "[cepanica " + to + " length: " + (cep.Length - 1) + " - " + view.dataROW.Count + "] ..";
              //just debug if lengths are not equal
              if (cep.Length - 1 != view.dataROW.Count) {
                     // Only logs; the line is still read. Extra cells are dropped by the bound
                     // check below, and missing ones leave null slots.
                     Debug.Log("[" + to + "] <-------------------------------------------- could be ERROR LINE!");
              }

              //proceed reading cells
              for (int g = 0; g < cep.Length; g++) {
                     if (g == 0) {
                            continue; //first cell is RowKey
                     }

                     int wh = g;
                     if (((cep[wh] == string.Empty)||(cep[wh] == " ")) && replace_with_null) {
                            cep[wh] = "NULL";
                     }

                     //store the cell into its key's dataset, at its row
                     int q = first_is_key ? wh - 1 : wh;
                     if (q < view.dataROW.Count) {
                            view.dataROW[q].datas[to - 1] = cep[wh];
                     }

                     debuggy += cep[wh] + " .|. ";
              }

              Debug.Log(debuggy);
       }
}
