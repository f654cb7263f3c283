/*
 * Builds a Windows Forms ImageList from embedded project resources and maps short code strings to
 * positions in that list. The Icons enum serves as the index table. Its members are declared in
 * exactly the order Fill adds images, so casting a member to int gives the slot of its picture.
 * Each instance fills its own list once, in the constructor, and hands that same list out through
 * GetFlagImages. The static GetFlagIndex needs no instance; it only computes an int meant for that
 * list. Because nothing but order ties a member to its image, the enum and Fill must always change
 * together.
 */
using System;
using FendeVel.Controls;
using FendeVel.Controls.Forms;
using System.Windows.Forms;

namespace FendeVel.Controls.Forms
{
	/// <summary>
	/// Holds one ImageList per instance. Only GetFlagIndex and the nested enums are static, so
	/// several instances each load every resource image again into separate lists of identical
	/// content.
	/// </summary>
	public class FlagIcons
	{
		#region Enums
		/// <summary>
		/// Each member's implicit value is its position, starting at 0. That position must equal
		/// the position at which Fill adds the matching resource image. Inserting, removing or
		/// reordering a member without the same change in Fill shifts every later index, and
		/// GetFlagIndex would then point at the wrong picture. The enum has 264 members, valued 0
		/// to 263, which matches the 264 Add calls in Fill.
		/// </summary>
		public enum Icons
		{
			/// <summary>
			/// Value 0; Fill's first Add, the SortAsc resource, lands in this slot. GetFlagIndex
			/// never returns this member, sortdown, user or usergroup, so these slots are reached
			/// only by casting the member directly.
			/// </summary>
			sortup,
			/// <summary>
			/// Value 1, paired with the SortDesc resource added second.
			/// </summary>
			sortdown,
			/// <summary>
			/// Value 2, paired with the User resource; usergroup follows as 3 with the UserGroup
			/// resource.
			/// </summary>
			user,
			usergroup,
			/// <summary>
			/// Values 4 to 8 form the locale group. They are the only non-flag members GetFlagIndex
			/// can return: locale (4) for strings that are neither 2 nor 5 characters long,
			/// locale_encoding (5) and locale_langauge (6) from the 2-character branch,
			/// locale_country (7) for an unmatched 5-character string, and locale_global (8) for
			/// "GB".
			/// </summary>
			locale,
			/// <summary>
			/// Value 5, shared by the five 2-character inputs "L1", "L2", "L5", "LC" and "LS", so
			/// those inputs cannot be told apart by the returned index.
			/// </summary>
			locale_encoding,
			/// <summary>
			/// Value 6, paired with the locale_language resource in Fill. GetFlagIndex returns this
			/// member under this exact name as its 2-character default, so renaming it means
			/// changing that return as well.
			/// </summary>
			locale_langauge,
			/// <summary>
			/// Value 7 is the fallback for a 5-character code whose last three characters match
			/// none of the listed codes. For example, "abXYZ" is cut to "XYZ", which falls through
			/// every comparison to this member.
			/// </summary>
			locale_country,
			/// <summary>
			/// Value 8 is returned only for the 2-character input "GB", in any letter case. It is
			/// not the flag_GB slot (97), which needs a 5-character input ending in "GBR".
			/// </summary>
			locale_global,
			/// <summary>
			/// Values 9 to 13 mirror the locale sub-kinds in the same order: plain, encoding,
			/// language, country, global. GetFlagIndex never produces them, so code that wants them
			/// casts the member itself.
			/// </summary>
			datatype,
			datatype_encoding,
			/// <summary>
			/// Value 11; the datatype group keeps the same offset pattern as the locale group, with
			/// language two after the plain entry.
			/// </summary>
			datatype_language,
			datatype_country,
			datatype_global,
			/// <summary>
			/// Values 14 to 19 form the definition group. It repeats the five sub-kinds and adds
			/// definition_deprecated as a sixth entry, which shifts everything after it by one
			/// compared with the other two groups.
			/// </summary>
			definition,
			definition_encoding,
			definition_language,
			definition_country,
			definition_global,
			/// <summary>
			/// Value 19, the last member of the definition group and the one with no counterpart in
			/// the locale or datatype groups.
			/// </summary>
			definition_deprecated,
			/// <summary>
			/// Values 20 and 21, paired with the folder_open and folder_closed resources in the
			/// same order.
			/// </summary>
			folder_open,
			folder_closed,
			/// <summary>
			/// Value 22, the last non-flag slot. Flags start right after it, so the first flag
			/// index is 23.
			/// </summary>
			error,
			/// <summary>
			/// Value 23 starts a run of flag members that ends at flag_ZW (263). The run is
			/// alphabetical by its two-letter suffix, and Fill adds the lowercase-named resources
			/// in that same order, which keeps each cast valid. Because numbering is positional, a
			/// new flag slotted in alphabetically shifts all later flags by one in both places.
			/// </summary>
			flag_AD,
			flag_AE,
			flag_AF,
			flag_AG,
			flag_AI,
			flag_AL,
			flag_AM,
			/// <summary>
			/// Value 30; GetFlagIndex reaches it through the three-letter code "ANT".
			/// </summary>
			flag_AN,
			flag_AO,
			flag_AR,
			flag_AS,
			flag_AT,
			flag_AU,
			flag_AW,
			flag_AX,
			flag_AZ,
			flag_BA,
			flag_BB,
			flag_BD,
			flag_BE,
			flag_BF,
			flag_BG,
			flag_BH,
			flag_BI,
			flag_BJ,
			flag_BM,
			flag_BN,
			flag_BO,
			flag_BR,
			flag_BS,
			flag_BT,
			flag_BV,
			flag_BW,
			flag_BY,
			flag_BZ,
			flag_CA,
			flag_CC,
			flag_CD,
			flag_CF,
			flag_CG,
			flag_CH,
			flag_CI,
			flag_CK,
			flag_CL,
			flag_CM,
			flag_CN,
			flag_CO,
			flag_CR,
			/// <summary>
			/// Value 71. Its three-letter code in GetFlagIndex is "SCG", so the matched letters
			/// need not resemble the member's suffix; that pairing exists only in the comparison
			/// chain.
			/// </summary>
			flag_CS,
			flag_CU,
			flag_CV,
			flag_CX,
			flag_CY,
			flag_CZ,
			/// <summary>
			/// Value 77, reached from a 5-character input ending in "DEU", such as "abDEU". Fill
			/// adds the flag_de resource as its 78th image, index 77.
			/// </summary>
			flag_DE,
			flag_DJ,
			flag_DK,
			flag_DM,
			flag_DO,
			flag_DZ,
			flag_EC,
			flag_EE,
			flag_EG,
			flag_EH,
			flag_ER,
			flag_ES,
			flag_ET,
			flag_FI,
			flag_FJ,
			flag_FK,
			flag_FM,
			flag_FO,
			flag_FR,
			flag_GA,
			/// <summary>
			/// Value 97 is reached only through "GBR" in the 5-character branch. The 2-character
			/// input "GB" goes to locale_global (8) instead.
			/// </summary>
			flag_GB,
			flag_GD,
			flag_GE,
			flag_GF,
			flag_GH,
			flag_GI,
			flag_GL,
			flag_GM,
			flag_GN,
			flag_GP,
			flag_GQ,
			flag_GR,
			flag_GS,
			flag_GT,
			flag_GU,
			flag_GW,
			flag_GY,
			flag_HK,
			flag_HM,
			flag_HN,
			flag_HR,
			flag_HT,
			flag_HU,
			flag_ID,
			flag_IE,
			flag_IL,
			flag_IN,
			flag_IO,
			flag_IQ,
			flag_IR,
			flag_IS,
			flag_IT,
			flag_JM,
			flag_JO,
			flag_JP,
			flag_KE,
			flag_KG,
			flag_KH,
			flag_KI,
			flag_KM,
			flag_KN,
			flag_KP,
			flag_KR,
			flag_KW,
			flag_KY,
			flag_KZ,
			flag_LA,
			flag_LB,
			flag_LC,
			flag_LI,
			flag_LK,
			flag_LR,
			flag_LS,
			flag_LT,
			flag_LU,
			flag_LV,
			flag_LY,
			flag_MA,
			flag_MC,
			flag_MD,
			flag_ME,
			flag_MG,
			flag_MH,
			flag_MK,
			flag_ML,
			flag_MM,
			flag_MN,
			flag_MO,
			flag_MP,
			flag_MQ,
			flag_MR,
			flag_MS,
			flag_MT,
			flag_MU,
			flag_MV,
			flag_MW,
			flag_MX,
			flag_MY,
			flag_MZ,
			flag_NA,
			flag_NC,
			flag_NE,
			flag_NF,
			flag_NG,
			flag_NI,
			flag_NL,
			flag_NO,
			flag_NP,
			flag_NR,
			flag_NU,
			flag_NZ,
			flag_OM,
			flag_PA,
			flag_PE,
			flag_PF,
			flag_PG,
			flag_PH,
			flag_PK,
			flag_PL,
			flag_PM,
			flag_PN,
			flag_PR,
			flag_PS,
			flag_PT,
			flag_PW,
			flag_PY,
			flag_QA,
			flag_RE,
			flag_RO,
			flag_RS,
			flag_RU,
			flag_RW,
			flag_SA,
			flag_SB,
			flag_SC,
			flag_SD,
			flag_SE,
			flag_SG,
			flag_SH,
			flag_SI,
			flag_SJ,
			flag_SK,
			flag_SL,
			flag_SM,
			flag_SN,
			flag_SO,
			flag_SR,
			flag_ST,
			flag_SV,
			flag_SY,
			flag_SZ,
			flag_TC,
			flag_TD,
			flag_TF,
			flag_TG,
			flag_TH,
			flag_TJ,
			flag_TK,
			flag_TL,
			flag_TM,
			flag_TN,
			flag_TO,
			flag_TR,
			flag_TT,
			flag_TV,
			flag_TW,
			flag_TZ,
			flag_UA,
			flag_UG,
			flag_UM,
			/// <summary>
			/// Value 247 is the result for a trailing "USA", such as "abUSA".
			/// </summary>
			flag_US,
			flag_UY,
			flag_UZ,
			flag_VA,
			flag_VC,
			flag_VE,
			flag_VG,
			flag_VI,
			flag_VN,
			flag_VU,
			flag_WF,
			flag_WS,
			flag_YE,
			flag_YT,
			flag_ZA,
			flag_ZM,
			/// <summary>
			/// Value 263, the last member. Fill's last Add (flag_zw) becomes image 263, so the list
			/// holds 264 images and every Icons member casts to a valid index in it.
			/// </summary>
			flag_ZW
		}

		/// <summary>
		/// Button images (add, delete, update, move up, move down): each value is the image's index in a
		/// button image list filled in this order.
		/// </summary>
		public enum Flag
		{
			/// <summary>
			/// 0 for add_green. These values do not index the list from GetFlagImages, whose slot 0
			/// holds the SortAsc image; they only fit a list filled in the five-image order given
			/// above.
			/// </summary>
			add_green,
			/// <summary>
			/// 1, the delete image's position in such a list.
			/// </summary>
			del_red,
			/// <summary>
			/// 2, the update image's position.
			/// </summary>
			upd_black,
			/// <summary>
			/// 3, the move-up image's position.
			/// </summary>
			up,
			/// <summary>
			/// 4, the move-down image's position; a list filled in this order needs at least five
			/// images for every value to be in range.
			/// </summary>
			down
		}
		#endregion

		/// <summary>
		/// Created by the field initializer, which runs before the constructor body, so Fill always
		/// starts from a live, empty list. No ImageSize is set, so the ImageList default size
		/// applies and each added image is stored at that size. The list belongs to this instance
		/// and is handed out by reference through GetFlagImages.
		/// </summary>
		private ImageList imagelist = new ImageList();
		/// <summary>
		/// Loads every image at construction, so a new instance is ready for indexing at once but
		/// reads 264 resources each time. Reusing one instance avoids loading them again.
		/// </summary>
		public FlagIcons()
		{
			// Runs once per instance. Calling Fill again would append a second copy after index
			// 263 rather than replacing the first, leaving the low indices unchanged but doubling
			// the count.
			Fill();
		}

		/// <summary>
		/// Appends images strictly in Icons order. Images.Add puts each image at the next free
		/// position, so the n-th Add call, counting from 0, becomes index n. No key strings are
		/// passed, so position is the only link between a member and its picture.
		/// </summary>
		private void Fill()
		{
			// Index 0 (sortup); each following call takes the next index, so the second call is
			// index 1 (sortdown).
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.SortAsc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.SortDesc);
			// Indices 2 and 3, the User and UserGroup images, matching user and usergroup.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.User);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.UserGroup);
			// Index 4 (locale), the first of the five locale images GetFlagIndex can return; they
			// run through locale_global at index 8.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.locale);
			// Index 5, the image shown for the five 2-character encoding codes.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.locale_encoding);
			// Index 6, for the member spelled locale_langauge; it is also the result for any
			// 2-character input other than "GB" and the encoding codes.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.locale_language);
			// Index 7, shown for a 5-character input whose code is not listed.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.locale_country);
			// Index 8, shown only for the input "GB".
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.locale_global);
			// Indices 9 to 13 hold the datatype images in the same sub-kind order as the enum:
			// plain, encoding, language, country, global.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.datatype);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.datatype_encoding);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.datatype_language);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.datatype_country);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.datatype_global);
			// Indices 14 to 19 hold the definition group, with definition_deprecated last at 19.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.definition);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.definition_encoding);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.definition_language);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.definition_country);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.definition_global);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.definition_deprecated);
			// Indices 20 and 21 hold the two folder images, open before closed as in the enum.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.folder_open);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.folder_closed);
			// Index 22; flag images begin at the next call.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.error);
			// Index 23, the first flag. From here on each resource name is the lowercase form of
			// the enum member's suffix, in the enum's alphabetical order, so flag_AD through
			// flag_ZW map to indices 23 through 263.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ad);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ae);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_af);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ag);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ai);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_al);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_am);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_an);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ao);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ar);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_as);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_at);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_au);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_aw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ax);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_az);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ba);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bb);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bd);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_be);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bf);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bh);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bi);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bj);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bo);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_br);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bs);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bt);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bv);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_by);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_bz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ca);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cd);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cf);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ch);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ci);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ck);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cl);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_co);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cr);
			// Index 71, the picture GetFlagIndex selects for a trailing "SCG".
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cs);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cu);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cv);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cx);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cy);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_cz);
			// Index 77, selected for a trailing "DEU".
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_de);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_dj);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_dk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_dm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_do);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_dz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ec);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ee);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_eg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_eh);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_er);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_es);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_et);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_fi);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_fj);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_fk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_fm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_fo);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_fr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ga);
			// Index 97, selected for a trailing "GBR" but not for the 2-character "GB".
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gb);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gd);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ge);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gf);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gh);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gi);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gl);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gp);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gq);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gs);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gt);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gu);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_gy);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_hk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_hm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_hn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_hr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ht);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_hu);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_id);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ie);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_il);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_in);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_io);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_iq);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ir);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_is);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_it);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_jm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_jo);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_jp);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ke);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_kg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_kh);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ki);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_km);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_kn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_kp);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_kr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_kw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ky);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_kz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_la);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_lb);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_lc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_li);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_lk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_lr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ls);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_lt);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_lu);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_lv);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ly);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ma);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_md);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_me);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mh);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ml);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mo);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mp);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mq);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ms);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mt);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mu);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mv);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mx);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_my);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_mz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_na);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_nc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ne);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_nf);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ng);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ni);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_nl);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_no);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_np);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_nr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_nu);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_nz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_om);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pa);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pe);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pf);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ph);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pl);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ps);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pt);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_pw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_py);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_qa);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_re);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ro);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_rs);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ru);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_rw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sa);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sb);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sd);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_se);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sh);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_si);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sj);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sl);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_so);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_st);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sv);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sy);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_sz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_td);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tf);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_th);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tj);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tk);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tl);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tm);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_to);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tr);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tt);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tv);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tw);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_tz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ua);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ug);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_um);
			// Index 247, selected for a trailing "USA".
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_us);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_uy);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_uz);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_va);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_vc);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ve);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_vg);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_vi);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_vn);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_vu);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_wf);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ws);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_ye);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_yt);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_za);
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_zm);
			// Index 263, the last image; the list now holds 264 entries, one per Icons member.
			imagelist.Images.Add(FendeVel.Controls.Properties.Resources.flag_zw);
		}

		/// <summary>
		/// Turns a code string into an image index without needing an instance, branching first on
		/// length. A 2-character string yields a locale icon: "GB" gives 8, the encoding codes give
		/// 5, and anything else gives 6. A 5-character string is judged by its last three
		/// characters alone: a listed code gives its flag index, so "abUSA" gives 247, and an
		/// unlisted one gives 7. Any other length, including the empty string, gives 4. A null
		/// argument throws NullReferenceException at the Length check.
		/// </summary>
		public static int GetFlagIndex( string localeiso )
		{
			// Length is the only test on the input; content is not checked. Two spaces still count
			// as a 2-character code and return 6, and "12345" is cut to "345", which matches
			// nothing and returns 7.
			if (localeiso.Length == 2)
			{
				// String.Compare with ignoreCase true compares under the current culture's casing
				// rules, so "gb" and "Gb" match just as "GB" does; a result of 0 means equal. The
				// tests run in order until one matches, so an unmatched input passes through all
				// six before reaching the default.
				if (String.Compare(localeiso, "GB", true) == 0)
					return (int)FlagIcons.Icons.locale_global;
				else if (String.Compare(localeiso, "L1", true) == 0)
					return (int)FlagIcons.Icons.locale_encoding;
				else if( String.Compare( localeiso, "L2",true ) == 0 )
					return (int)FlagIcons.Icons.locale_encoding;
				else if( String.Compare( localeiso, "L5",true ) == 0 )
					return (int)FlagIcons.Icons.locale_encoding;
				else if( String.Compare( localeiso, "LC",true ) == 0 )
					return (int)FlagIcons.Icons.locale_encoding;
				else if( String.Compare( localeiso, "LS",true ) == 0 )
					return (int)FlagIcons.Icons.locale_encoding;
				else
					return (int)FlagIcons.Icons.locale_langauge;
			}
			else if(localeiso.Length == 5 )
			{
				// Keeps the characters at positions 2, 3 and 4; the first two characters play no
				// part in the result, so "abDEU" and "zzDEU" both give flag_DE (77). Since the
				// length is already 5, start 2 plus count 3 ends exactly at the string's end and
				// cannot go out of range. Reassigning the parameter leaves the caller's string
				// unchanged.
				localeiso = localeiso.Substring( 2, 3 );

				// Compares the three letters against each listed code in turn and returns the flag
				// member for the first match. The codes have three letters while the members carry
				// two-letter suffixes, so each pairing comes from this chain alone; for example,
				// "DEU" yields flag_DE and "SCG" yields flag_CS. A code missing from the chain
				// falls through to locale_country (7).
				if( String.Compare( localeiso, "AND",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AD;
				else if( String.Compare( localeiso, "ARE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AE;
				else if( String.Compare( localeiso, "AFG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AF;
				else if( String.Compare( localeiso, "ATG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AG;
				else if( String.Compare( localeiso, "AIA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AI;
				else if( String.Compare( localeiso, "ALB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AL;
				else if( String.Compare( localeiso, "ARM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AM;
				else if( String.Compare( localeiso, "ANT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AN;
				else if( String.Compare( localeiso, "AGO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AO;
				else if( String.Compare( localeiso, "ARG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AR;
				else if( String.Compare( localeiso, "ASM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AS;
				else if( String.Compare( localeiso, "AUT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AT;
				else if( String.Compare( localeiso, "AUS",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AU;
				else if( String.Compare( localeiso, "ABW",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AW;
				else if( String.Compare( localeiso, "ALA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AX;
				else if( String.Compare( localeiso, "AZE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_AZ;
				else if( String.Compare( localeiso, "BIH",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BA;
				else if( String.Compare( localeiso, "BRB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BB;
				else if( String.Compare( localeiso, "BGD",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BD;
				else if( String.Compare( localeiso, "BEL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BE;
				else if( String.Compare( localeiso, "BFA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BF;
				else if( String.Compare( localeiso, "BGR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BG;
				else if( String.Compare( localeiso, "BHR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BH;
				else if( String.Compare( localeiso, "BDI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BI;
				else if( String.Compare( localeiso, "BEN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BJ;
				else if( String.Compare( localeiso, "BMU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BM;
				else if( String.Compare( localeiso, "BRN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BN;
				else if( String.Compare( localeiso, "BOL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BO;
				else if( String.Compare( localeiso, "BRA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BR;
				else if( String.Compare( localeiso, "BHS",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BS;
				else if( String.Compare( localeiso, "BTN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BT;
				else if( String.Compare( localeiso, "BVT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BV;
				else if( String.Compare( localeiso, "BWA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BW;
				else if( String.Compare( localeiso, "BLR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BY;
				else if( String.Compare( localeiso, "BLZ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_BZ;
				else if( String.Compare( localeiso, "CAN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CA;
				else if( String.Compare( localeiso, "CCK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CC;
				else if( String.Compare( localeiso, "COD",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CD;
				else if( String.Compare( localeiso, "CAF",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CF;
				else if( String.Compare( localeiso, "COG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CG;
				else if( String.Compare( localeiso, "CHE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CH;
				else if( String.Compare( localeiso, "CIV",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CI;
				else if( String.Compare( localeiso, "COK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CK;
				else if( String.Compare( localeiso, "CHL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CL;
				else if( String.Compare( localeiso, "CMR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CM;
				else if( String.Compare( localeiso, "CHN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CN;
				else if( String.Compare( localeiso, "COL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CO;
				else if( String.Compare( localeiso, "CRI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CR;
				else if( String.Compare( localeiso, "SCG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CS;
				else if( String.Compare( localeiso, "CUB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CU;
				else if( String.Compare( localeiso, "CPV",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CV;
				else if( String.Compare( localeiso, "CXR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CX;
				else if( String.Compare( localeiso, "CYP",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CY;
				else if( String.Compare( localeiso, "CZE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_CZ;
				else if( String.Compare( localeiso, "DEU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_DE;
				else if( String.Compare( localeiso, "DJI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_DJ;
				else if( String.Compare( localeiso, "DNK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_DK;
				else if( String.Compare( localeiso, "DMA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_DM;
				else if( String.Compare( localeiso, "DOM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_DO;
				else if( String.Compare( localeiso, "DZA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_DZ;
				else if( String.Compare( localeiso, "ECU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_EC;
				else if( String.Compare( localeiso, "EST",true ) == 0 )
					return (int)FlagIcons.Icons.flag_EE;
				else if( String.Compare( localeiso, "EGY",true ) == 0 )
					return (int)FlagIcons.Icons.flag_EG;
				else if( String.Compare( localeiso, "ESH",true ) == 0 )
					return (int)FlagIcons.Icons.flag_EH;
				else if( String.Compare( localeiso, "ERI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ER;
				else if( String.Compare( localeiso, "ESP",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ES;
				else if( String.Compare( localeiso, "ETH",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ET;
				else if( String.Compare( localeiso, "FIN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_FI;
				else if( String.Compare( localeiso, "FJI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_FJ;
				else if( String.Compare( localeiso, "FLK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_FK;
				else if( String.Compare( localeiso, "FSM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_FM;
				else if( String.Compare( localeiso, "FRO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_FO;
				else if( String.Compare( localeiso, "FRA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_FR;
				else if( String.Compare( localeiso, "GAB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GA;
				else if( String.Compare( localeiso, "GBR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GB;
				else if( String.Compare( localeiso, "GRD",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GD;
				else if( String.Compare( localeiso, "GEO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GE;
				else if( String.Compare( localeiso, "GUF",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GF;
				else if( String.Compare( localeiso, "GHA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GH;
				else if( String.Compare( localeiso, "GIB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GI;
				else if( String.Compare( localeiso, "GRL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GL;
				else if( String.Compare( localeiso, "GMB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GM;
				else if( String.Compare( localeiso, "GIN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GN;
				else if( String.Compare( localeiso, "GLP",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GP;
				else if( String.Compare( localeiso, "GNQ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GQ;
				else if( String.Compare( localeiso, "GRC",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GR;
				else if( String.Compare( localeiso, "SGS",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GS;
				else if( String.Compare( localeiso, "GTM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GT;
				else if( String.Compare( localeiso, "GUM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GU;
				else if( String.Compare( localeiso, "GNB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GW;
				else if( String.Compare( localeiso, "GUY",true ) == 0 )
					return (int)FlagIcons.Icons.flag_GY;
				else if( String.Compare( localeiso, "HKG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_HK;
				else if( String.Compare( localeiso, "HMD",true ) == 0 )
					return (int)FlagIcons.Icons.flag_HM;
				else if( String.Compare( localeiso, "HND",true ) == 0 )
					return (int)FlagIcons.Icons.flag_HN;
				else if( String.Compare( localeiso, "HRV",true ) == 0 )
					return (int)FlagIcons.Icons.flag_HR;
				else if( String.Compare( localeiso, "HTI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_HT;
				else if( String.Compare( localeiso, "HUN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_HU;
				else if( String.Compare( localeiso, "IDN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ID;
				else if( String.Compare( localeiso, "IRL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IE;
				else if( String.Compare( localeiso, "ISR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IL;
				else if( String.Compare( localeiso, "IND",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IN;
				else if( String.Compare( localeiso, "IOT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IO;
				else if( String.Compare( localeiso, "IRQ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IQ;
				else if( String.Compare( localeiso, "IRN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IR;
				else if( String.Compare( localeiso, "ISL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IS;
				else if( String.Compare( localeiso, "ITA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_IT;
				else if( String.Compare( localeiso, "JAM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_JM;
				else if( String.Compare( localeiso, "JOR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_JO;
				else if( String.Compare( localeiso, "JPN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_JP;
				else if( String.Compare( localeiso, "KEN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KE;
				else if( String.Compare( localeiso, "KGZ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KG;
				else if( String.Compare( localeiso, "KHM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KH;
				else if( String.Compare( localeiso, "KIR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KI;
				else if( String.Compare( localeiso, "COM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KM;
				else if( String.Compare( localeiso, "KNA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KN;
				else if( String.Compare( localeiso, "PRK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KP;
				else if( String.Compare( localeiso, "KOR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KR;
				else if( String.Compare( localeiso, "KWT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KW;
				else if( String.Compare( localeiso, "CYM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KY;
				else if( String.Compare( localeiso, "KAZ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_KZ;
				else if( String.Compare( localeiso, "LAO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LA;
				else if( String.Compare( localeiso, "LBN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LB;
				else if( String.Compare( localeiso, "LCA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LC;
				else if( String.Compare( localeiso, "LIE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LI;
				else if( String.Compare( localeiso, "LKA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LK;
				else if( String.Compare( localeiso, "LBR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LR;
				else if( String.Compare( localeiso, "LSO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LS;
				else if( String.Compare( localeiso, "LTU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LT;
				else if( String.Compare( localeiso, "LUX",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LU;
				else if( String.Compare( localeiso, "LVA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LV;
				else if( String.Compare( localeiso, "LBY",true ) == 0 )
					return (int)FlagIcons.Icons.flag_LY;
				else if( String.Compare( localeiso, "MAR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MA;
				else if( String.Compare( localeiso, "MCO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MC;
				else if( String.Compare( localeiso, "MDA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MD;
				else if( String.Compare( localeiso, "MNE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ME;
				else if( String.Compare( localeiso, "MDG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MG;
				else if( String.Compare( localeiso, "MHL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MH;
				else if( String.Compare( localeiso, "MKD",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MK;
				else if( String.Compare( localeiso, "MLI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ML;
				else if( String.Compare( localeiso, "MMR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MM;
				else if( String.Compare( localeiso, "MNG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MN;
				else if( String.Compare( localeiso, "MAC",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MO;
				else if( String.Compare( localeiso, "MNP",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MP;
				else if( String.Compare( localeiso, "MTQ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MQ;
				else if( String.Compare( localeiso, "MRT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MR;
				else if( String.Compare( localeiso, "MSR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MS;
				else if( String.Compare( localeiso, "MLT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MT;
				else if( String.Compare( localeiso, "MUS",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MU;
				else if( String.Compare( localeiso, "MDV",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MV;
				else if( String.Compare( localeiso, "MWI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MW;
				else if( String.Compare( localeiso, "MEX",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MX;
				else if( String.Compare( localeiso, "MYS",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MY;
				else if( String.Compare( localeiso, "MOZ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_MZ;
				else if( String.Compare( localeiso, "NAM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NA;
				else if( String.Compare( localeiso, "NCL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NC;
				else if( String.Compare( localeiso, "NER",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NE;
				else if( String.Compare( localeiso, "NFK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NF;
				else if( String.Compare( localeiso, "NGA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NG;
				else if( String.Compare( localeiso, "NIC",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NI;
				else if( String.Compare( localeiso, "NLD",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NL;
				else if( String.Compare( localeiso, "NOR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NO;
				else if( String.Compare( localeiso, "NPL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NP;
				else if( String.Compare( localeiso, "NRU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NR;
				else if( String.Compare( localeiso, "NIU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NU;
				else if( String.Compare( localeiso, "NZL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_NZ;
				else if( String.Compare( localeiso, "OMN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_OM;
				else if( String.Compare( localeiso, "PAN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PA;
				else if( String.Compare( localeiso, "PER",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PE;
				else if( String.Compare( localeiso, "PYF",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PF;
				else if( String.Compare( localeiso, "PNG",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PG;
				else if( String.Compare( localeiso, "PHL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PH;
				else if( String.Compare( localeiso, "PAK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PK;
				else if( String.Compare( localeiso, "POL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PL;
				else if( String.Compare( localeiso, "SPM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PM;
				else if( String.Compare( localeiso, "PCN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PN;
				else if( String.Compare( localeiso, "PRI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PR;
				else if( String.Compare( localeiso, "PSE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PS;
				else if( String.Compare( localeiso, "PRT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PT;
				else if( String.Compare( localeiso, "PLW",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PW;
				else if( String.Compare( localeiso, "PRY",true ) == 0 )
					return (int)FlagIcons.Icons.flag_PY;
				else if( String.Compare( localeiso, "QAT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_QA;
				else if( String.Compare( localeiso, "REU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_RE;
				else if( String.Compare( localeiso, "ROU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_RO;
				else if( String.Compare( localeiso, "SRB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_RS;
				else if( String.Compare( localeiso, "RUS",true ) == 0 )
					return (int)FlagIcons.Icons.flag_RU;
				else if( String.Compare( localeiso, "RWA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_RW;
				else if( String.Compare( localeiso, "SAU",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SA;
				else if( String.Compare( localeiso, "SLB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SB;
				else if( String.Compare( localeiso, "SYC",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SC;
				else if( String.Compare( localeiso, "SDN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SD;
				else if( String.Compare( localeiso, "SWE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SE;
				else if( String.Compare( localeiso, "SGP",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SG;
				else if( String.Compare( localeiso, "SHN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SH;
				else if( String.Compare( localeiso, "SVN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SI;
				else if( String.Compare( localeiso, "SJM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SJ;
				else if( String.Compare( localeiso, "SVK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SK;
				else if( String.Compare( localeiso, "SLE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SL;
				else if( String.Compare( localeiso, "SMR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SM;
				else if( String.Compare( localeiso, "SEN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SN;
				else if( String.Compare( localeiso, "SOM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SO;
				else if( String.Compare( localeiso, "SUR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SR;
				else if( String.Compare( localeiso, "STP",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ST;
				else if( String.Compare( localeiso, "SLV",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SV;
				else if( String.Compare( localeiso, "SYR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SY;
				else if( String.Compare( localeiso, "SWZ",true ) == 0 )
					return (int)FlagIcons.Icons.flag_SZ;
				else if( String.Compare( localeiso, "TCA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TC;
				else if( String.Compare( localeiso, "TCD",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TD;
				else if( String.Compare( localeiso, "ATF",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TF;
				else if( String.Compare( localeiso, "TGO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TG;
				else if( String.Compare( localeiso, "THA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TH;
				else if( String.Compare( localeiso, "TJK",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TJ;
				else if( String.Compare( localeiso, "TKL",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TK;
				else if( String.Compare( localeiso, "TLS",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TL;
				else if( String.Compare( localeiso, "TKM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TM;
				else if( String.Compare( localeiso, "TUN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TN;
				else if( String.Compare( localeiso, "TON",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TO;
				else if( String.Compare( localeiso, "TUR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TR;
				else if( String.Compare( localeiso, "TTO",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TT;
				else if( String.Compare( localeiso, "TUV",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TV;
				else if( String.Compare( localeiso, "TWN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TW;
				else if( String.Compare( localeiso, "TZA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_TZ;
				else if( String.Compare( localeiso, "UKR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_UA;
				else if( String.Compare( localeiso, "UGA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_UG;
				else if( String.Compare( localeiso, "UMI",true ) == 0 )
					return (int)FlagIcons.Icons.flag_UM;
				else if( String.Compare( localeiso, "USA",true ) == 0 )
					return (int)FlagIcons.Icons.flag_US;
				else if( String.Compare( localeiso, "URY",true ) == 0 )
					return (int)FlagIcons.Icons.flag_UY;
				else if( String.Compare( localeiso, "UZB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_UZ;
				else if( String.Compare( localeiso, "VAT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_VA;
				else if( String.Compare( localeiso, "VCT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_VC;
				else if( String.Compare( localeiso, "VEN",true ) == 0 )
					return (int)FlagIcons.Icons.flag_VE;
				else if( String.Compare( localeiso, "VGB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_VG;
				else if( String.Compare( localeiso, "VIR",true ) == 0 )
					return (int)FlagIcons.Icons.flag_VI;
				else if( String.Compare( localeiso, "VNM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_VN;
				else if( String.Compare( localeiso, "VUT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_VU;
				else if( String.Compare( localeiso, "WLF",true ) == 0 )
					return (int)FlagIcons.Icons.flag_WF;
				else if( String.Compare( localeiso, "WSM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_WS;
				else if( String.Compare( localeiso, "YEM",true ) == 0 )
					return (int)FlagIcons.Icons.flag_YE;
				else if( String.Compare( localeiso, "MYT",true ) == 0 )
					return (int)FlagIcons.Icons.flag_YT;
				else if( String.Compare( localeiso, "ZAF",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ZA;
				else if( String.Compare( localeiso, "ZMB",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ZM;
				else if( String.Compare( localeiso, "ZWE",true ) == 0 )
					return (int)FlagIcons.Icons.flag_ZW;
				else
					return (int)FlagIcons.Icons.locale_country;
			}
			else
				return (int)FlagIcons.Icons.locale;
		}
		/// <summary>
		/// Returns the list filled at construction, not a copy. Images added, removed or disposed
		/// through the returned reference change this instance's list and can shift the positions
		/// that GetFlagIndex results assume.
		/// </summary>
		public ImageList GetFlagImages()
		{
			// Repeated calls on one instance return the same object; two instances return two
			// separate lists with the same images in the same order.
			return imagelist;
		}
	}
}
