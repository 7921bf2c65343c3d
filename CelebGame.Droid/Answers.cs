/*
 * Builds a fixed lookup table from string keys to lists of uppercase strings and exposes it
 * through the IAnswers interface from the Core services namespace. The constructor fills
 * AllAnswers once by calling the static builder. Each new Answers instance therefore gets its own
 * freshly built dictionary and lists rather than sharing one. Keys follow the pattern "level",
 * then a group number, an underscore and an item number, with four groups of forty items each.
 * Nothing here validates input or reads from storage; the whole table is written into the code.
 */
#region Using Directives

using System.Collections.Generic;
using CelebGame.Core.Services;

#endregion

namespace CelebGame.Droid
{
    /// <summary>
    /// Implements IAnswers for this project. Its only state is the AllAnswers property, which is
    /// fully populated as soon as construction returns.
    /// </summary>
    public class Answers : IAnswers
    {
        /// <summary>
        /// Holds 160 entries after construction. The setter is public, so any caller holding this
        /// object can replace the dictionary, and the lists inside it remain mutable. The
        /// dictionary uses the default ordinal, case-sensitive string comparer, so a key must match
        /// exactly: "level3_7" works, but "Level3_7" does not. Reading a missing key through the
        /// indexer throws KeyNotFoundException, while TryGetValue returns false instead.
        /// </summary>
        public Dictionary<string, List<string>> AllAnswers { get; set; }

        /// <summary>
        /// Runs the builder eagerly, so the cost of creating all 160 lists is paid once per
        /// instance at construction, and later reads do no extra work.
        /// </summary>
        public Answers()
        {
            AllAnswers = getAnswers();
        }

        /// <summary>
        /// Creates a new dictionary on every call and adds entries one at a time. Dictionary.Add
        /// throws ArgumentException when a key is already present. A repeated key anywhere in the
        /// list below would therefore make the constructor itself throw. Each key has to stay
        /// unique whenever entries are added or renumbered.
        /// </summary>
        private static Dictionary<string, List<string>> getAnswers()
        {
            // Capacity is not preset, so the dictionary grows as the 160 entries are added; this
            // growth happens only during construction.
            var dict = new Dictionary<string, List<string>>();
            // Each value list holds one to three strings, all uppercase, and some contain a single
            // space between two words. A key with two strings, such as "level1_1", gets a list
            // with Count 2. Its order is the order written here, so index 0 is the first string
            // listed and index 1 the second.
            dict.Add("level1_1", new List<string>(){"GONDOL","GUNDUL"});
            dict.Add("level1_2", new List<string>(){"MODES","MODOS"});
            dict.Add("level1_3", new List<string>(){"KAYU BALAK"});
            dict.Add("level1_4", new List<string>(){"PANING"});
            dict.Add("level1_5", new List<string>(){"AIR TUHUR"});
            dict.Add("level1_6", new List<string>(){"JAMBU"});
            dict.Add("level1_7", new List<string>(){"KEROYOK","KURUYUK"});
            dict.Add("level1_8", new List<string>(){"LANJANG"});
            dict.Add("level1_9", new List<string>(){"KAMBAI"});
            dict.Add("level1_10", new List<string>(){"PATAK PATAK"});
            dict.Add("level1_11", new List<string>(){"PUTUNG JALAN"});
            dict.Add("level1_12", new List<string>(){"BAHAI"});
            dict.Add("level1_13", new List<string>(){"MULAU"});
            dict.Add("level1_14", new List<string>(){"KUPI"});
            dict.Add("level1_15", new List<string>(){"PIRING"});
            dict.Add("level1_16", new List<string>(){"URANG KITA"});
            dict.Add("level1_17", new List<string>(){"TARAP"});
            dict.Add("level1_18", new List<string>(){"SUMANDAK"});
            dict.Add("level1_19", new List<string>(){"CUBUK"});
            dict.Add("level1_20", new List<string>(){"SAPI"});
            dict.Add("level1_21", new List<string>(){"PISTAK"});
            dict.Add("level1_22", new List<string>(){"TULAK"});
            dict.Add("level1_23", new List<string>(){"RAMBAT"});
            dict.Add("level1_24", new List<string>(){"UINA"});
            dict.Add("level1_25", new List<string>(){"MUNYIT"});
            dict.Add("level1_26", new List<string>(){"PANTAT"});
            dict.Add("level1_27", new List<string>(){"TAMPUI"});
            dict.Add("level1_28", new List<string>(){"BIUT"});
            dict.Add("level1_29", new List<string>(){"PIKIR"});
            dict.Add("level1_30", new List<string>(){"EPOL"});
            dict.Add("level1_31", new List<string>(){"PING"});
            dict.Add("level1_32", new List<string>(){"JANGKAR"});
            dict.Add("level1_33", new List<string>(){"BUS"});
            // The only key with three strings. Code that assumes at most two items per list would
            // never reach the third, at index 2.
            dict.Add("level1_34", new List<string>(){"JEPIT", "GAPIT", "KAPIT"});
            dict.Add("level1_35", new List<string>(){"LUGAI LUGAI"});
            dict.Add("level1_36", new List<string>(){"LAKAS"});
            dict.Add("level1_37", new List<string>(){"SENDUK", "SINDUK"});
            dict.Add("level1_38", new List<string>(){"KULABUT"});
            dict.Add("level1_39", new List<string>(){"PALUI"});
            dict.Add("level1_40", new List<string>(){"KOTOH"});
            // The second group begins here. Item numbering restarts at 1, so only the group prefix
            // keeps "level2_1" distinct from "level1_1".
            dict.Add("level2_1", new List<string>(){"PUTUNG GATA"});
            dict.Add("level2_2", new List<string>(){"LIMPAS"});
            dict.Add("level2_3", new List<string>(){"MINTA PUJI"});
            dict.Add("level2_4", new List<string>(){"PIRAUN"});
            dict.Add("level2_5", new List<string>(){"KADAPATAN", "KEDAPATAN"});
            dict.Add("level2_6", new List<string>(){"BUDU"});
            dict.Add("level2_7", new List<string>(){"GIUK"});
            dict.Add("level2_8", new List<string>(){"RUSAK"});
            dict.Add("level2_9", new List<string>(){"BARAI BARAI"});
            dict.Add("level2_10", new List<string>(){"ANTAM"});
            dict.Add("level2_11", new List<string>(){"SIJUK", "SAJUK"});
            dict.Add("level2_12", new List<string>(){"SIOPON"});
            dict.Add("level2_13", new List<string>(){"SOT", "SUT"});
            dict.Add("level2_14", new List<string>(){"SUSUGA"});
            dict.Add("level2_15", new List<string>(){"BIDA"});
            dict.Add("level2_16", new List<string>(){"PUKITAI", "PUKIMAK"});
            dict.Add("level2_17", new List<string>(){"BERUSIL"});
            dict.Add("level2_18", new List<string>(){"JUNGANG"});
            dict.Add("level2_19", new List<string>(){"CAMPIN"});
            dict.Add("level2_20", new List<string>(){"PERAUT"});
            dict.Add("level2_21", new List<string>(){"TOPLES"});
            dict.Add("level2_22", new List<string>() {"TAMPILING", "TEMPELENG"});
            dict.Add("level2_23", new List<string>(){"LILIPAN"});
            dict.Add("level2_24", new List<string>() {"PANCUT", "PONCIT"});
            dict.Add("level2_25", new List<string>(){"BATAGAR", "BETAGAR"});
            dict.Add("level2_26", new List<string>(){"AISBUK"});
            dict.Add("level2_27", new List<string>(){"TIRIK"});
            dict.Add("level2_28", new List<string>(){"PUNDAN"});
            dict.Add("level2_29", new List<string>(){"SANGKIR"});
            dict.Add("level2_30", new List<string>(){"SIA"});
            dict.Add("level2_31", new List<string>(){"SIRING"});
            dict.Add("level2_32", new List<string>(){"NTAH"});
            dict.Add("level2_33", new List<string>(){"KUMATUS"});
            dict.Add("level2_34", new List<string>(){"KASI"});
            dict.Add("level2_35", new List<string>(){"PUNGSI"});
            dict.Add("level2_36", new List<string>(){"BULA"});
            dict.Add("level2_37", new List<string>(){"KITAI"});
            dict.Add("level2_38", new List<string>(){"KUTANG"});
            dict.Add("level2_39", new List<string>(){"LIMPANG"});
            dict.Add("level2_40", new List<string>(){"TAP"});
            // The third group, again numbered from item 1 through item 40.
            dict.Add("level3_1", new List<string>(){"BANGAS"});
            dict.Add("level3_2", new List<string>(){"PANAT"});
            dict.Add("level3_3", new List<string>(){"PITNAH"});
            dict.Add("level3_4", new List<string>(){"SANSUT", "SANTUT"});
            dict.Add("level3_5", new List<string>(){"GARIT"});
            dict.Add("level3_6", new List<string>(){"TIA TAU", "NDA TAU"});
            dict.Add("level3_7", new List<string>(){"BUBUT"});
            dict.Add("level3_8", new List<string>(){"PINGSAN"});
            dict.Add("level3_9", new List<string>() {"KEMARIN"});
            dict.Add("level3_10", new List<string>(){"SIKANG"});
            dict.Add("level3_11", new List<string>(){"SIKARAP"});
            dict.Add("level3_12", new List<string>(){"SUNGKAI"});
            dict.Add("level3_13", new List<string>(){"SIURANG"});
            dict.Add("level3_14", new List<string>(){"LIDUT"});
            dict.Add("level3_15", new List<string>(){"MAIN BUYUK"});
            dict.Add("level3_16", new List<string>(){"BUSUNG"});
            dict.Add("level3_17", new List<string>(){"PANCI"});
            dict.Add("level3_18", new List<string>(){"SALAH PAHAM"});
            dict.Add("level3_19", new List<string>(){"INDA"});
            dict.Add("level3_20", new List<string>(){"SADAP"});
            dict.Add("level3_21", new List<string>(){"PANAS"});
            dict.Add("level3_22", new List<string>(){"NGAM"});
            dict.Add("level3_23", new List<string>(){"HANTAM"});
            dict.Add("level3_24", new List<string>(){"NGAM NGAM"});
            dict.Add("level3_25", new List<string>(){"ENDAK", "INDAK"});
            dict.Add("level3_26", new List<string>(){"SIOK", "SIUK"});
            dict.Add("level3_27", new List<string>(){"BANGGALI"});
            dict.Add("level3_28", new List<string>(){"MANGKALI", "MENGKALI"});
            dict.Add("level3_29", new List<string>(){"SIKUI", "CIKUI"});
            dict.Add("level3_30", new List<string>(){"AMPUS"});
            dict.Add("level3_31", new List<string>(){"BISUK"});
            dict.Add("level3_32", new List<string>(){"PINDIK"});
            dict.Add("level3_33", new List<string>(){"JAMBAN"});
            dict.Add("level3_34", new List<string>(){"DORANG", "DURANG"});
            dict.Add("level3_35", new List<string>(){"SIGUP"});
            dict.Add("level3_36", new List<string>(){"MENGAMPAI", "MANGAMPAI"});
            dict.Add("level3_37", new List<string>(){"PUKINDET", "PUKIMBET"});
            dict.Add("level3_38", new List<string>(){"SIKUL"});
            dict.Add("level3_39", new List<string>(){"JAP"});
            dict.Add("level3_40", new List<string>(){"RUMPANG", "ROMPANG"});
            // The fourth and last group. There is no "level5" prefix, and no group goes past item
            // 40. A lookup for "level5_1", "level4_41" or "level0_1" therefore finds nothing.
            dict.Add("level4_1", new List<string>() {"TEMBIRANG", "TAMBIRANG"});
            dict.Add("level4_2", new List<string>(){"CUIK"});
            dict.Add("level4_3", new List<string>(){"KASI TAU"});
            dict.Add("level4_4", new List<string>(){"RUTI PAUN", "ROTI PAUN"});
            dict.Add("level4_5", new List<string>(){"JUMASTIK"});
            dict.Add("level4_6", new List<string>(){"KOMPEK"});
            dict.Add("level4_7", new List<string>(){"CINCAI"});
            dict.Add("level4_8", new List<string>(){"SANDI"});
            dict.Add("level4_9", new List<string>(){"BILANG"});
            dict.Add("level4_10", new List<string>(){"AKUN"});
            dict.Add("level4_11", new List<string>(){"CELANA KATAK", "SELANA KATAK"});
            dict.Add("level4_12", new List<string>(){"BIKIN"});
            dict.Add("level4_13", new List<string>(){"KARAJA"});
            dict.Add("level4_14", new List<string>(){"KRUSI"});
            dict.Add("level4_15", new List<string>() {"GEROBAK"});
            dict.Add("level4_16", new List<string>() {"ITU HARI"});
            dict.Add("level4_17", new List<string>(){"TINGUK TV"});
            dict.Add("level4_18", new List<string>(){"SINAPANG"});
            dict.Add("level4_19", new List<string>(){"BALI IKAN"});
            dict.Add("level4_20", new List<string>(){"TIWAS"});
            dict.Add("level4_21", new List<string>(){"ANTAK NASI"});
            dict.Add("level4_22", new List<string>(){"KARABAU"});
            dict.Add("level4_23", new List<string>(){"JERAK", "JARAH"});
            dict.Add("level4_24", new List<string>(){"PIGI"});
            dict.Add("level4_25", new List<string>(){"BETAPUK"});
            dict.Add("level4_26", new List<string>(){"GOSTAN", "GUSTAN"});
            dict.Add("level4_27", new List<string>(){"BARANI"});
            dict.Add("level4_28", new List<string>(){"MAMA"});
            dict.Add("level4_29", new List<string>(){"BULIH"});
            dict.Add("level4_30", new List<string>(){"TIA MO"});
            dict.Add("level4_31", new List<string>(){"SILAKA", "CILAKA"});
            dict.Add("level4_32", new List<string>(){"LAMPUNG"});
            dict.Add("level4_33", new List<string>(){"CEWEK"});
            dict.Add("level4_34", new List<string>(){"MIRING", "MERENG"});
            dict.Add("level4_35", new List<string>(){"TARABANG"});
            dict.Add("level4_36", new List<string>(){"PASUT", "RUTAN"});
            dict.Add("level4_37", new List<string>(){"GAPIT KAIN", "KAPIT KAIN"});
            dict.Add("level4_38", new List<string>(){"PASIK"});
            dict.Add("level4_39", new List<string>(){"DUGAL"});
            dict.Add("level4_40", new List<string>(){"TULUNG"});
            // Returns the fully built dictionary to the constructor, which stores this same
            // instance in AllAnswers without wrapping it.
            return dict;
        }
    }
}
