using System;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;

namespace SOSI_Redigering
{    
    /// <summary>
    /// Reads triangulated terrain surfaces from an XML file into Database.Terrengmodeller, one
    /// model per Surface element.
    /// </summary>
    class XMLTerreng
    {
        CultureInfo ci;
        int modNr;
        string[] linjeAr;
        int id;
        public void HentTerreng(string filnavn)
        {
            string culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            ci = new CultureInfo(culture);                  // ci = new CultureInfo("nb-NO");
            // Point values use "." as the decimal separator regardless of the machine's culture.
            ci.NumberFormat.NumberDecimalSeparator = ".";   // Støtter begge delene, "," og "."
            XmlDocument doc = new XmlDocument();
            doc.Load(filnavn);
            // The list is replaced on every call, so models read earlier are no longer reachable
            // through Database.Terrengmodeller.
            Database.Terrengmodeller = new List<Terrengmodell>();
            foreach (XmlNode root in doc.DocumentElement)
            {
                if (root.Name == "Surfaces")
                {
                    foreach (XmlNode surface in root.ChildNodes)
                    {
                        if (surface.Name == "Surface")
                        {
                            Database.Terrengmodeller.Add(new Terrengmodell());
                            // Index of the model just added; the points and faces below go into
                            // it.
                            modNr = Database.Terrengmodeller.Count - 1;
                            Database.Terrengmodeller[modNr].punkt = new Dictionary<int, (double, double, double)>();
                            Database.Terrengmodeller[modNr].triangler = new List<(int, int, int)>();
                            foreach (XmlNode surfNode in surface.ChildNodes)
                            {
                                if (surfNode.Name == "Definition")
                                {
                                    foreach (XmlNode defNode in surfNode.ChildNodes)
                                    {
                                        if (defNode.Name == "Pnts")
                                        {
                                            foreach (XmlNode p in defNode.ChildNodes)
                                            {
                                                if (p.Name == "P")
                                                {
                                                    linjeAr = Regex.Split(p.InnerText.Trim(), "\\s+");
                                                    // The id attribute is the dictionary key. A missing
                                                    // id throws, and so does a repeated id within one
                                                    // surface, through Dictionary.Add.
                                                    id = Convert.ToInt32(p.Attributes["id"].Value);
                                                    // Each point needs at least three values; extra
                                                    // values are ignored.
                                                    Database.Terrengmodeller[modNr].punkt.Add(id, (Convert.ToDouble(linjeAr[0], ci), Convert.ToDouble(linjeAr[1], ci), Convert.ToDouble(linjeAr[2], ci)));
                                                }
                                            }
                                        }
                                        else if (defNode.Name == "Faces")
                                        {
                                            foreach (XmlNode p in defNode.ChildNodes)
                                            {
                                                if (p.Name == "F")
                                                {
                                                    linjeAr = Regex.Split(p.InnerText.Trim(), "\\s+");
                                                    // A face holds three point ids, not list positions.
                                                    // They are not checked against the points read, so
                                                    // Pnts and Faces may come in either order.
                                                    Database.Terrengmodeller[modNr].triangler.Add((Convert.ToInt32(linjeAr[0]), Convert.ToInt32(linjeAr[1]), Convert.ToInt32(linjeAr[2])));
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
    }
}

// SURFACE, DEFINITION, FACES, F
// SURFACE, DEFINITION, PNTS,P id="1"(id fra 1 og oppover)
