/*
 * Adds a CountryCode text column to the country dictionary table and fills it for known countries
 * by matching each row's Polish CountryName. Up must create the column before any update runs,
 * because every statement writes to it. Each update is its own statement keyed only on the exact
 * name, so the statements don't depend on each other and their order doesn't matter. Rows whose
 * name matches no statement keep a null code. Down drops the column, and with it every code set
 * here.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CountryDictionaryEntity_add_CountryCode : DbMigration
    {
        /// <summary>
        /// Each Sql call queues one UPDATE, and they run in the order written, after the AddColumn.
        /// A name that matches no row updates zero rows and raises no error. If several rows share
        /// a name, all of them get the same code.
        /// </summary>
        public override void Up()
        {
            // c.String() with no arguments gives a nullable column of unlimited length. Existing
            // rows start with null, and any row that no later update matches stays null.
            AddColumn("dbo.CountryDictionaryEntities", "CountryCode", c => c.String());
            // The N prefix makes both literals Unicode, which the names with Polish letters (ż, ł,
            // ś, ó) need. Without it they could be converted to the database code page and then
            // fail to match. Whether case or accents must match is set by the column's collation,
            // not by this code.
            Sql("Update CountryDictionaryEntities Set CountryCode = N'PL' Where CountryName = N'Polska'");
			// The remaining statements follow the same pattern: one name and one two-letter code
			// each, applied independently of the others.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AF' Where CountryName = N'Afganistan'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AL' Where CountryName = N'Albania'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'DZ' Where CountryName = N'Algieria'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AD' Where CountryName = N'Andora'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AO' Where CountryName = N'Angola'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SA' Where CountryName = N'Arabia Saudyjska'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AR' Where CountryName = N'Argentyna'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AM' Where CountryName = N'Armenia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AU' Where CountryName = N'Australia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AT' Where CountryName = N'Austria'");
			// A row stored with a plain z instead of ż would fail an accent-sensitive comparison
			// and keep a null code.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AZ' Where CountryName = N'Azerbejdżan'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'BD' Where CountryName = N'Bangladesz'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'BE' Where CountryName = N'Belgia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'BY' Where CountryName = N'Białoruś'");
			// Multi-word names match only with the same spacing and wording. Extra or trailing
			// spaces in the stored name can stop the match, depending on how the database compares
			// them.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'BA' Where CountryName = N'Bośnia i Hercegowina'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'BR' Where CountryName = N'Brazylia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'BG' Where CountryName = N'Bułgaria'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CL' Where CountryName = N'Chile'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CN' Where CountryName = N'Chiny'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'HR' Where CountryName = N'Chorwacja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CY' Where CountryName = N'Cypr'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'ME' Where CountryName = N'Czarnogóra'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CZ' Where CountryName = N'Czechy'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'DK' Where CountryName = N'Dania'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'EG' Where CountryName = N'Egipt'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'EC' Where CountryName = N'Ekwador'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'EE' Where CountryName = N'Estonia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'ET' Where CountryName = N'Etiopia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'FI' Where CountryName = N'Finlandia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'FR' Where CountryName = N'Francja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'GR' Where CountryName = N'Grecja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'GE' Where CountryName = N'Gruzja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'ES' Where CountryName = N'Hiszpania'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'NL' Where CountryName = N'Holandia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'IN' Where CountryName = N'Indie'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'ID' Where CountryName = N'Indonezja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'IQ' Where CountryName = N'Irak'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'IR' Where CountryName = N'Iran'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'IE' Where CountryName = N'Irlandia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'IS' Where CountryName = N'Islandia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'IL' Where CountryName = N'Izrael'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'JP' Where CountryName = N'Japonia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'YE' Where CountryName = N'Jemen'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'JO' Where CountryName = N'Jordania'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'KH' Where CountryName = N'Kambodża'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CA' Where CountryName = N'Kanada'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'QA' Where CountryName = N'Katar'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'KZ' Where CountryName = N'Kazachstan'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'KE' Where CountryName = N'Kenia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'KG' Where CountryName = N'Kirgistan'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CO' Where CountryName = N'Kolumbia'");
			// This long-form name is listed among the K entries. The position has no effect,
			// because each statement is independent.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CD' Where CountryName = N'Demokratyczna Republika Konga'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'KR' Where CountryName = N'Korea Południowa'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'KP' Where CountryName = N'Korea Północna'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CR' Where CountryName = N'Kostaryka'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CU' Where CountryName = N'Kuba'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'KW' Where CountryName = N'Kuwejt'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'LA' Where CountryName = N'Laos'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'LB' Where CountryName = N'Liban'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'LY' Where CountryName = N'Libia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'LI' Where CountryName = N'Liechtenstein'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'LT' Where CountryName = N'Litwa'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'LU' Where CountryName = N'Luksemburg'");
			// The name begins with Ł, which only a Unicode literal preserves. The statement is
			// placed among the L names, and its place in the list changes nothing.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'LV' Where CountryName = N'Łotwa'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MK' Where CountryName = N'Macedonia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MY' Where CountryName = N'Malezja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MT' Where CountryName = N'Malta'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MA' Where CountryName = N'Maroko'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MX' Where CountryName = N'Meksyk'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MD' Where CountryName = N'Mołdawia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MC' Where CountryName = N'Monako'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'MN' Where CountryName = N'Mongolia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'DE' Where CountryName = N'Niemcy'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'NG' Where CountryName = N'Nigeria'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'NO' Where CountryName = N'Norwegia'");			
			Sql("Update CountryDictionaryEntities Set CountryCode = N'NZ' Where CountryName = N'Nowa Zelandia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'OM' Where CountryName = N'Oman'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'PK' Where CountryName = N'Pakistan'");
			// The whole long name must equal the stored value. A shorter form of the same name
			// would not be matched.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'PS' Where CountryName = N'Palestyńska Władza Narodowa'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'PA' Where CountryName = N'Panama'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'PE' Where CountryName = N'Peru'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'PT' Where CountryName = N'Portugalia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'ZA' Where CountryName = N'Republika Południowej Afryki'");
			// The list is not strictly alphabetical here, which is harmless because no statement
			// relies on an earlier one.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SN' Where CountryName = N'Senegal'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'RU' Where CountryName = N'Rosja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'RO' Where CountryName = N'Rumunia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SM' Where CountryName = N'San Marino'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'XS' Where CountryName = N'Serbia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SG' Where CountryName = N'Singapur'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SK' Where CountryName = N'Słowacja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SI' Where CountryName = N'Słowenia'");
			// The stored value must be this full name. An abbreviated form would leave the code
			// null.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'US' Where CountryName = N'Stany Zjednoczone Ameryki'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SY' Where CountryName = N'Syria'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CH' Where CountryName = N'Szwajcaria'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'SE' Where CountryName = N'Szwecja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'TJ' Where CountryName = N'Tadżykistan'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'TH' Where CountryName = N'Tajlandia'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'TZ' Where CountryName = N'Tanzania'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'TN' Where CountryName = N'Tunezja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'TR' Where CountryName = N'Turcja'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'TM' Where CountryName = N'Turkmenistan'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'UA' Where CountryName = N'Ukraina'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'UY' Where CountryName = N'Urugwaj'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'UZ' Where CountryName = N'Uzbekistan'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'VE' Where CountryName = N'Wenezuela'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'HU' Where CountryName = N'Węgry'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'GB' Where CountryName = N'Wielka Brytania'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'VN' Where CountryName = N'Wietnam'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'IT' Where CountryName = N'Włochy'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'CI' Where CountryName = N'Wybrzeże Kości Słoniowej'");
			Sql("Update CountryDictionaryEntities Set CountryCode = N'ZW' Where CountryName = N'Zimbabwe'");
			// Once this final statement has run, any country whose name appears nowhere in the
			// list still has CountryCode null. Code that reads the column must allow for that.
			Sql("Update CountryDictionaryEntities Set CountryCode = N'AE' Where CountryName = N'Zjednoczone Emiraty Arabskie'");
        }
        
        /// <summary>
        /// Dropping the column throws away every code. Running Up again rebuilds the codes from the
        /// names, but only for rows that still match.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.CountryDictionaryEntities", "CountryCode");
        }
    }
}
