/*
 * Holds the prefixes and number ranges by which each operator is recognized, as static
 * comma-terminated strings, one field per operator. Most entries pair a three-digit code with a
 * seven-digit range. A few pair a five-digit prefix with a five-digit range, so both kinds cover
 * ten digits. Where several operators share one prefix, the leading digits of the rest decide
 * which operator owns the number.
 */
namespace SmsMobile
{
	/// <summary>
	/// Number ranges of each operator, read by SearchOperator in its order and by Tatincom:
	/// entries "prefix|low-high," over the number as the operator's class splits it.
	/// </summary>
	public struct oper
	{
		public static string beeonline = "903|0000000-9999999,905|0000000-9999999,906|0000000-9999999,909|0000000-9999999,960|0000000-9999999,961|0000000-9999999,962|0000000-9999999,963|0000000-9999999,964|0000000-9999999,965|0000000-9999999,966|0000000-9999999,967|0000000-9999999,968|0000000-9999999,";
		public static string megacentr = "920|0000000-4999999,";
		public static string megacentr1 = "920|5000000-9999999,";
		public static string mts = "910|0000000-9999999,911|0000000-9999999,912|0000000-9999999,913|0000000-9999999,915|0000000-9999999,916|0000000-9999999,917|0000000-9999999,918|0000000-9999999,919|0000000-9999999,980|0000000-9999999,981|0000000-9999999,982|0000000-9999999,983|0000000-9999999,984|0000000-9999999,985|0000000-9999999,986|0000000-9999999,987|0000000-9999999,988|0000000-9999999,989|0000000-9999999,";
		public static string meganw = "921|0000000-9999999,931|0000000-9999999,";
		public static string megapv = "927|0000000-9999999,937|0000000-9999999,";
		public static string tele2 = "900|0000000-9999999,908|0000000-9999999,950|0000000-9999999,951|0000000-9999999,952|0000000-9999999,953|0000000-9999999,";
		/// <summary>
		/// Prefix 902 is divided by the first digit of the seven-digit rest, one owner each: 0
		/// utel, 1 bwc, 2 smartsorn, 3 smartsvol, 4 smartsyar, 5 smartssam, 6 smartsiv, 7 smartspn,
		/// 8 etc, 9 ulgsm.
		/// </summary>
		public static string utel = "902|0000000-0999999,";
		public static string megadv = "924|0000000-9999999,";
		public static string bwc = "902|1000000-1999999,";
		public static string megasz = "929|0000000-9999999,";
		public static string smartsorn = "902|2000000-2999999,";
		public static string smartsvol = "902|3000000-3999999,";
		public static string megasb = "923|0000000-9999999,";
		public static string megaur = "922|0000000-9999999,932|0000000-9999999,";
		public static string megask = "928|0000000-9999999,938|0000000-9999999,";
		public static string aquafon = "99544|00000-99999,";
		public static string beeuk = "38068|00000-99999,";
		/// <summary>
		/// The range here has two digits, not five or seven like the other entries.
		/// </summary>
		public static string tatin = "855|30-39,";
		public static string megamsk = "925|0000000-9999999,926|0000000-9999999,";
		public static string smartsyar = "902|4000000-4999999,";
		public static string mtsuk = "38050|00000-99999,38066|00000-99999,38095|00000-99999,38099|00000-99999,";
		public static string smartssam = "902|5000000-5999999,";
		public static string smartsiv = "902|6000000-6999999,";
		public static string smartspn = "902|7000000-7999999,";
		public static string etc = "902|8000000-8999999,";
		public static string ulgsm = "902|9000000-9999999,";
		/// <summary>
		/// Prefix 914 splits as 0 to 4 here, 5 to 8 in dalsv and 9 in dalsvM.
		/// </summary>
		public static string ycc = "914|0000000-4999999,";
		public static string ncc = "904|0000000-9999999,";
		public static string tsmarts = "958|0000000-9999999,";
		public static string sotel = "999|0000000-9999999,";
		public static string skySSB = "901|0000000-4999999,";
		public static string dalsv = "914|5000000-8999999,";
		public static string skyMsk = "901|5000000-9999999,";
		public static string dalsvM = "914|9000000-9999999,";
		/// <summary>
		/// Under 37529 the rest is split by its first digit: 1, 3, 6 and 9 belong here, 2, 5, 7 and
		/// 8 belong to mtsbel, and 0 and 4 fall in neither.
		/// </summary>
		public static string velcom = "37529|10000-19999,37529|30000-39999,37529|60000-69999,37529|90000-99999,37544|00000-99999,";
		public static string mtsbel = "37529|20000-29999,37529|50000-59999,37529|70000-89999,37533|00000-99999,";
	}
}
