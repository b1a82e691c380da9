/*
 * Seeds quarterly exchange-rate rows tagged with the system source for eleven currencies, writing
 * them through one shared context. InitQuarterExchangeRate runs one private initializer per
 * currency. Each initializer resolves the currency's dictionary row by its code, then inserts one
 * rate row per first-of-quarter date. Before every insert a database query looks for a
 * system-sourced row with the same currency id and exact date, so rerunning the sequence adds only
 * rows that are still absent and leaves existing ones alone. AddCurrency is the shared
 * check-insert-save helper, while the EUR and NOK initializers also carry older blocks with a
 * coarser whole-currency guard.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    /// <summary>
    /// An instance keeps nothing but the context between calls. Calling InitQuarterExchangeRate
    /// twice on one instance therefore behaves like calling it on two instances: after a successful
    /// first pass, the second finds every row already present and writes nothing.
    /// </summary>
    public class CurrencyExchangeRateConfiguration
    {
        /// <summary>
        /// Every row this class writes carries this source value, and every existence check filters
        /// on it. Rows stored under any other source are invisible to the checks, so they never
        /// block or alter a seeded row, even when they share currency and date.
        /// </summary>
        private const CurrencyExchangeRateSourceType SystemType = CurrencyExchangeRateSourceType.SystemType;

        /// <summary>
        /// All initializers share this context. Each Add is tracked on it, and each SaveChanges
        /// flushes everything pending on it, so any unsaved changes the caller left on the same
        /// context are written at the first save made here.
        /// </summary>
        private readonly TachoContext _context;
        /// <summary>
        /// The context is stored as given, with no null check. A null context would fail at the
        /// first Set call inside InitQuarterExchangeRate rather than here.
        /// </summary>
        public CurrencyExchangeRateConfiguration(TachoContext context)
        {
            _context = context;
        }
        /// <summary>
        /// Runs the per-currency initializers one after another on one context; none of them reads
        /// rows written by another. An exception in one, such as a dictionary code that First
        /// cannot find, stops every initializer after it. Rows already saved by earlier
        /// initializers stay in the database.
        /// </summary>
        public void InitQuarterExchangeRate()
        {
            // EUR runs first. If the EUR code is absent from the dictionary, First throws and this
            // call seeds nothing at all.
            InitEurQuarterExchangeRate();
            InitNokQuarterExchangeRate();
            InitDkkQuarterExchangeRate();
            InitBgnQuarterExchangeRate();
            InitCzkQuarterExchangeRate();
            InitHrkQuarterExchangeRate();
            InitHufQuarterExchangeRate();
            InitRonQuarterExchangeRate();
            InitSekQuarterExchangeRate();
            InitChfQuarterExchangeRate();
            // GBP is last in the sequence, so a failure anywhere above means no GBP rows are
            // written on that run. A later rerun picks up cleanly because each insert is guarded.
            InitGbpQuarterExchangeRate();
        }

        /// <summary>
        /// Writes ten BGN rows: the first quarter through an inline guarded block and the following
        /// nine through AddCurrency. The inline block and AddCurrency apply the same check on
        /// currency id, exact date and source, so splitting them this way changes nothing in what
        /// gets stored.
        /// </summary>
        private void InitBgnQuarterExchangeRate()
        {
            // First throws InvalidOperationException when no dictionary row has this code, so the
            // method never continues with a null currency. If several rows share the code,
            // whichever row the query returns first is used.
            var bgn = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "BGN");

            // The date comparison is exact equality on the full DateTime, so a stored row for the
            // same day with a non-midnight time does not match. Worked case: a rate for this
            // currency and date stored under a different source leaves Any false, and the seeded
            // row is still inserted beside it.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == bgn.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                // Converter is written as 1, and CurrencyRate takes the literal as given. The date
                // here must match the date in the guard above; otherwise a rerun would look for a
                // different date and insert this row again.
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 2.34731M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = bgn.CurrencyDictionaryEntityId
                });

                // Saving at once makes this row durable before the helper calls below run their
                // own queries. If one of those calls throws, this row stays stored.
                _context.SaveChanges();
            }

            // Each call costs one existence query plus, when the row is missing, one save. On a
            // rerun this series makes nine queries; on an empty table it makes up to eighteen
            // round trips. The calls run in date order, though nothing in them depends on that
            // order.
            AddCurrency(bgn, new DateTime(2022, 4, 1), 2.32754M);
            AddCurrency(bgn, new DateTime(2022, 7, 1), 2.37675M);
            AddCurrency(bgn, new DateTime(2022, 10, 1), 2.43800M);
            AddCurrency(bgn, new DateTime(2023, 1, 1), 2.45628M);
            AddCurrency(bgn, new DateTime(2023, 4, 1), 2.40179M);
            AddCurrency(bgn, new DateTime(2023, 7, 1), 2.36835M);
            AddCurrency(bgn, new DateTime(2023, 10, 1), 2.27175M);
            AddCurrency(bgn, new DateTime(2024, 1, 1), 2.30721M);
            // Stored as the decimal 2.239 with three fractional digits. This code passes the value
            // through as written, with no rounding or padding.
            AddCurrency(bgn, new DateTime(2024, 4, 1), 2.239M);
        }

        /// <summary>
        /// Same ten-row shape as the BGN initializer, built on the CZK dictionary row: one inline
        /// guarded insert for the first quarter, then nine helper calls.
        /// </summary>
        private void InitCzkQuarterExchangeRate()
        {
            // A throw from this lookup stops this initializer and, through
            // InitQuarterExchangeRate, every currency after it in the sequence (HRK, HUF, RON,
            // SEK, CHF and GBP).
            var czk = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "CZK");

            // The guard and the insert must name the same date. This inline form is equivalent to
            // calling AddCurrency with the same currency, date and rate.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == czk.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.180066M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = czk.CurrencyDictionaryEntityId
                });

                // One save per inserted row keeps each quarter independent: a failure while saving
                // a later quarter does not undo this one.
                _context.SaveChanges();
            }

            // These rates are below one and carry six decimal places. The decimal type holds them
            // exactly, so nothing is rounded between the literal and the value set on the entity.
            AddCurrency(czk, new DateTime(2022, 4, 1), 0.186031M);
            AddCurrency(czk, new DateTime(2022, 7, 1), 0.190247M);
            AddCurrency(czk, new DateTime(2022, 10, 1), 0.193879M);
            AddCurrency(czk, new DateTime(2023, 1, 1), 0.195857M);
            AddCurrency(czk, new DateTime(2023, 4, 1), 0.196067M);
            AddCurrency(czk, new DateTime(2023, 7, 1), 0.197638M);
            AddCurrency(czk, new DateTime(2023, 10, 1), 0.185962M);
            AddCurrency(czk, new DateTime(2024, 1, 1), 0.183549M);
            // 0.177M keeps its three fractional digits. The helper passes it straight into
            // CurrencyRate.
            AddCurrency(czk, new DateTime(2024, 4, 1), 0.177M);
        }
        /// <summary>
        /// Writes five HRK rows in total: one inline and four through AddCurrency. Its list of
        /// helper calls ends four quarters after the inline one, while most other lists run nine.
        /// </summary>
        private void InitHrkQuarterExchangeRate()
        {
            var hrk = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "HRK");

            // This check decides only the first quarter. Each of the four helper calls below runs
            // its own check, so a partly seeded HRK history is completed row by row.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == hrk.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.611020M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = hrk.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            // Only four helper calls follow, so this initializer writes no HRK rows past the
            // quarter in its last call. Extending the history means appending further calls with
            // later quarter-start dates.
            AddCurrency(hrk, new DateTime(2022, 4, 1), 0.604965M);
            AddCurrency(hrk, new DateTime(2022, 7, 1), 0.615055M);
            AddCurrency(hrk, new DateTime(2022, 10, 1), 0.634201M);
            AddCurrency(hrk, new DateTime(2023, 1, 1), 0.637999M);
        }

        /// <summary>
        /// Writes ten HUF rows in the same layout as the BGN initializer. These are the smallest
        /// rates in the class, around one hundredth, and carry up to seven decimal places.
        /// </summary>
        private void InitHufQuarterExchangeRate()
        {
            var huf = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "HUF");

            // Matches on currency id, date and source together. Any other combination, such as a
            // HUF row for this date under another source, leaves the check false and the insert
            // goes ahead.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == huf.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.0127234M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = huf.CurrencyDictionaryEntityId
                });

                // Saved before the helper series, so the first helper query already runs against a
                // database that holds this quarter. Because the dates differ, this affects
                // durability rather than the outcome of those queries.
                _context.SaveChanges();
            }

            // A literal such as 0.0123950M keeps its trailing zero as part of the decimal's scale.
            // Its numeric value is the same as without the zero.
            AddCurrency(huf, new DateTime(2022, 4, 1), 0.0126915M);
            AddCurrency(huf, new DateTime(2022, 7, 1), 0.0123950M);
            AddCurrency(huf, new DateTime(2022, 10, 1), 0.0117997M);
            AddCurrency(huf, new DateTime(2023, 1, 1), 0.0114844M);
            AddCurrency(huf, new DateTime(2023, 4, 1), 0.0118612M);
            AddCurrency(huf, new DateTime(2023, 7, 1), 0.0123410M);
            AddCurrency(huf, new DateTime(2023, 10, 1), 0.0117221M);
            AddCurrency(huf, new DateTime(2024, 1, 1), 0.0117105M);
            // Exponent form: 11e-3M is the decimal 0.011. The M suffix makes the literal a decimal
            // rather than a double, so it carries no binary rounding.
            AddCurrency(huf, new DateTime(2024, 4, 1), 11e-3M);

        }
        /// <summary>
        /// Writes ten RON rows: an inline guarded insert for the first quarter, then nine helper
        /// calls.
        /// </summary>
        private void InitRonQuarterExchangeRate()
        {
            var ron = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "RON");

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == ron.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.927815M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = ron.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            // Each helper call queries the database again before adding. Rows written outside this
            // class under the system source for these dates are therefore respected, neither
            // overwritten nor duplicated.
            AddCurrency(ron, new DateTime(2022, 4, 1), 0.920491M);
            AddCurrency(ron, new DateTime(2022, 7, 1), 0.940160M);
            AddCurrency(ron, new DateTime(2022, 10, 1), 0.965313M);
            AddCurrency(ron, new DateTime(2023, 1, 1), 0.975247M);
            AddCurrency(ron, new DateTime(2023, 4, 1), 0.953940M);
            AddCurrency(ron, new DateTime(2023, 7, 1), 0.938320M);
            AddCurrency(ron, new DateTime(2023, 10, 1), 0.899211M);
            AddCurrency(ron, new DateTime(2024, 1, 1), 0.908268M);
            // 880e-3M evaluates to the decimal 0.880, using the same exponent notation as the
            // other final-quarter literals.
            AddCurrency(ron, new DateTime(2024, 4, 1), 880e-3M);
        }

        /// <summary>
        /// Writes ten SEK rows in the inline-then-helper layout that most initializers share.
        /// </summary>
        private void InitSekQuarterExchangeRate()
        {
            var sek = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "SEK");

            // When this check finds an existing row, the inline insert and its save are skipped
            // entirely, but the helper calls below still run. Each of them decides on its own
            // date.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == sek.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.456543M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = sek.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // Rates pass unchanged into AddCurrency. Nothing in this class checks their sign or
            // size, so any literal placed here is stored exactly as written.
            AddCurrency(sek, new DateTime(2022, 4, 1), 0.439491M);
            AddCurrency(sek, new DateTime(2022, 7, 1), 0.450609M);
            AddCurrency(sek, new DateTime(2022, 10, 1), 0.450891M);
            AddCurrency(sek, new DateTime(2023, 1, 1), 0.438710M);
            AddCurrency(sek, new DateTime(2023, 4, 1), 0.419222M);
            AddCurrency(sek, new DateTime(2023, 7, 1), 0.408575M);
            AddCurrency(sek, new DateTime(2023, 10, 1), 0.381894M);
            AddCurrency(sek, new DateTime(2024, 1, 1), 0.387425M);
            // 386e-3M equals the decimal 0.386. Mixing exponent and plain literals in one list has
            // no effect on the stored values.
            AddCurrency(sek, new DateTime(2024, 4, 1), 386e-3M);
        }
        /// <summary>
        /// Writes ten CHF rows in the inline-then-helper layout. Apart from the currency code and
        /// the literals, it matches the SEK initializer step for step.
        /// </summary>
        private void InitChfQuarterExchangeRate()
        {
            var chf = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "CHF");

            // The source filter uses the class constant, as does the insert below, so the check
            // and the insert always agree on the source.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == chf.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.28725M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = chf.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // Nine helper calls, one per following quarter start. On a database where some of
            // these rows already exist, only the missing ones lead to a save.
            AddCurrency(chf, new DateTime(2022, 4, 1), 4.37679M);
            AddCurrency(chf, new DateTime(2022, 7, 1), 4.55338M);
            AddCurrency(chf, new DateTime(2022, 10, 1), 4.82818M);
            AddCurrency(chf, new DateTime(2023, 1, 1), 4.90678M);
            AddCurrency(chf, new DateTime(2023, 4, 1), 4.71585M);
            AddCurrency(chf, new DateTime(2023, 7, 1), 4.70465M);
            AddCurrency(chf, new DateTime(2023, 10, 1), 4.59797M);
            AddCurrency(chf, new DateTime(2024, 1, 1), 4.72639M);
            // 4652e-3M is the decimal 4.652: the digits 4652 scaled by ten to the minus three.
            AddCurrency(chf, new DateTime(2024, 4, 1), 4652e-3M);
        }

        /// <summary>
        /// The only initializer that sends every row, the first quarter included, through
        /// AddCurrency. It writes ten GBP rows, and the result is the same as the
        /// inline-then-helper layout used by the others.
        /// </summary>
        private void InitGbpQuarterExchangeRate()
        {
            // Throws if GBP is missing from the dictionary. Because this initializer runs last, a
            // failure here leaves every other currency already seeded.
            var gbp = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "GBP");

            // This first call covers the quarter that the other currencies handle inline. The
            // helper's check is identical, so a rerun skips it in the same way.
            AddCurrency(gbp, new DateTime(2022, 1, 1), 5.42051M);
            AddCurrency(gbp, new DateTime(2022, 4, 1), 5.45151M);
            AddCurrency(gbp, new DateTime(2022, 7, 1), 5.56143M);
            AddCurrency(gbp, new DateTime(2022, 10, 1), 5.61265M);
            AddCurrency(gbp, new DateTime(2023, 1, 1), 5.51818M);
            AddCurrency(gbp, new DateTime(2023, 4, 1), 5.32513M);
            AddCurrency(gbp, new DateTime(2023, 7, 1), 5.25678M);
            AddCurrency(gbp, new DateTime(2023, 10, 1), 5.17506M);
            AddCurrency(gbp, new DateTime(2024, 1, 1), 5.19876M);
            // 5114e-3M is the decimal 5.114.
            AddCurrency(gbp, new DateTime(2024, 4, 1), 5114e-3M);
        }

        /// <summary>
        /// Writes up to thirty-six NOK rows in three stages: an eleven-row historical block saved
        /// together, sixteen individually guarded quarters, and nine helper calls. The stages run
        /// independently, but the first stage's guard looks at the whole currency rather than at a
        /// date.
        /// </summary>
        private void InitNokQuarterExchangeRate()
        {
            // Resolves the NOK dictionary row once; all three stages reuse its id.
            var nok = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "NOK");

            // Unlike the per-date checks, this one ignores the date and asks only whether any
            // system-sourced NOK row exists. Worked case: on an empty table it is false, and all
            // eleven rows below are added. If even one system NOK row is present for any quarter,
            // such as one the helper wrote on an earlier run, the whole block is skipped,
            // including any of its eleven dates that are not stored.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x =>  x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                // Each Add only marks an entity for insertion on the context. Nothing reaches the
                // database until the save at the end of this block.
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.472393M,
                    CurrencyDate = new DateTime(2015, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                // The rows in this block can be listed in any order. They are saved as one batch,
                // and no later step reads them back by position.
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.464697M,
                    CurrencyDate = new DateTime(2015, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.457606M,
                    CurrencyDate = new DateTime(2016, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.459584M,
                    CurrencyDate = new DateTime(2016, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.462390M,
                    CurrencyDate = new DateTime(2016, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.469247M,
                    CurrencyDate = new DateTime(2016, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.478579M,
                    CurrencyDate = new DateTime(2017, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.485290M,
                    CurrencyDate = new DateTime(2017, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.460627M,
                    CurrencyDate = new DateTime(2017, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.450720M,
                    CurrencyDate = new DateTime(2017, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.453601M,
                    CurrencyDate = new DateTime(2018, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });


                // One save writes all eleven pending rows. If it throws, the method stops before
                // the per-date stages below are reached.
                _context.SaveChanges();
            }

            // From here on, each quarter has its own date-specific guard. Quarters after the
            // historical block are still filled on later runs, even when the block above is
            // skipped.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2018, 4, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.431583M,
                    CurrencyDate = new DateTime(2018, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                // Saving after each guarded insert, rather than once at the end, means a failure
                // on a later quarter leaves the earlier ones stored. The next run then starts from
                // wherever this one stopped.
                _context.SaveChanges();
            }
            // Same pattern for each quarter: query by exact date, add if absent, save. Changing a
            // date means changing both the condition and the entity's CurrencyDate together.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2018, 7, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.435922M,
                    CurrencyDate = new DateTime(2018, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2018, 10, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.455268M,
                    CurrencyDate = new DateTime(2018, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 1, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.454104M,
                    CurrencyDate = new DateTime(2019, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 4, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.439254M,
                    CurrencyDate = new DateTime(2019, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 7, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.445452M,
                    CurrencyDate = new DateTime(2019, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 10, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.441010M,
                    CurrencyDate = new DateTime(2019, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 1, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.425174M,
                    CurrencyDate = new DateTime(2020, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 4, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.427874M,
                    CurrencyDate = new DateTime(2020, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 7, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.401315M,
                    CurrencyDate = new DateTime(2020, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 10, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.417598M,
                    CurrencyDate = new DateTime(2020, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 1, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.415807M,
                    CurrencyDate = new DateTime(2021, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 4, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.437237M,
                    CurrencyDate = new DateTime(2021, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 7, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.415807M,
                    CurrencyDate = new DateTime(2021, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 10, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.439601M,
                    CurrencyDate = new DateTime(2021, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }
            // Most other currencies start their inline blocks at this quarter. From the next
            // quarter on, the NOK history goes through the helper like the rest.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == nok.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.467771M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = nok.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // Helper calls cover the remaining nine quarters. The helper applies the same check as
            // the blocks above, so turning a block into an AddCurrency call would not change what
            // is stored.
            AddCurrency(nok, new DateTime(2022, 4, 1), 0.454903M);
            AddCurrency(nok, new DateTime(2022, 7, 1), 0.483675M);
            AddCurrency(nok, new DateTime(2022, 10, 1), 0.468288M);
            AddCurrency(nok, new DateTime(2023, 1, 1), 0.462283M);
            AddCurrency(nok, new DateTime(2023, 4, 1), 0.438403M);
            AddCurrency(nok, new DateTime(2023, 7, 1), 0.402131M);
            AddCurrency(nok, new DateTime(2023, 10, 1), 0.391550M);
            AddCurrency(nok, new DateTime(2024, 1, 1), 0.388055M);
            // 384e-3M equals the decimal 0.384.
            AddCurrency(nok, new DateTime(2024, 4, 1), 384e-3M);
        }
        /// <summary>
        /// The largest initializer, with up to fifty-eight EUR rows: a twenty-five-row historical
        /// block saved in one call, twenty-four individually guarded quarters, and nine helper
        /// calls. It runs first in InitQuarterExchangeRate.
        /// </summary>
        private void InitEurQuarterExchangeRate()
        {
            // Because this initializer runs first, a missing EUR code aborts the whole seeding
            // call before any row is written.
            var euro = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "EUR");

            // Checks for any system-sourced EUR row, whatever its date. Worked case: after a
            // successful first run, later runs find rows and skip all twenty-five adds, which
            // keeps the block from duplicating. A database that holds only one system EUR row for
            // some later quarter also skips the block, leaving those twenty-five quarters empty,
            // while the per-date stages still run.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x =>  x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                // Entities added here stay pending on the context until the save that closes the
                // block. A query issued in between would not see them, so the single guard above
                // covers the whole block.
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.21461M,
                    CurrencyDate = new DateTime(2010, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.07034M,
                    CurrencyDate = new DateTime(2010, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 3.87818M,
                    CurrencyDate = new DateTime(2010, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.08137M,
                    CurrencyDate = new DateTime(2010, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 3.94963M,
                    CurrencyDate = new DateTime(2011, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 3.88963M,
                    CurrencyDate = new DateTime(2011, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 3.96941M,
                    CurrencyDate = new DateTime(2011, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 3.99508M,
                    CurrencyDate = new DateTime(2011, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.35165M,
                    CurrencyDate = new DateTime(2012, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.37601M,
                    CurrencyDate = new DateTime(2012, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.17817M,
                    CurrencyDate = new DateTime(2012, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.18366M,
                    CurrencyDate = new DateTime(2012, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.10707M,
                    CurrencyDate = new DateTime(2013, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.14239M,
                    CurrencyDate = new DateTime(2013, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.13589M,
                    CurrencyDate = new DateTime(2013, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.27455M,
                    CurrencyDate = new DateTime(2013, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.19018M,
                    CurrencyDate = new DateTime(2014, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.17990M,
                    CurrencyDate = new DateTime(2014, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.18532M,
                    CurrencyDate = new DateTime(2014, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.14444M,
                    CurrencyDate = new DateTime(2014, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.20664M,
                    CurrencyDate = new DateTime(2015, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.27833M,
                    CurrencyDate = new DateTime(2015, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.01801M,
                    CurrencyDate = new DateTime(2015, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.15237M,
                    CurrencyDate = new DateTime(2015, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.25078M,
                    CurrencyDate = new DateTime(2016, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                // Writes the twenty-five pending EUR rows in one call. If it fails, the method
                // ends before any per-date quarter is considered, and the exception propagates out
                // of InitQuarterExchangeRate, so no other currency is seeded on that run.
                _context.SaveChanges();
            }

            // The first of twenty-four per-quarter EUR blocks. Each checks its exact date, so
            // quarters newer than the historical block are added on databases where that block
            // already existed.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2016, 4, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.40738M,
                    CurrencyDate = new DateTime(2016, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2016, 7, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.31057M,
                    CurrencyDate = new DateTime(2016, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2016, 10, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.39636M,
                    CurrencyDate = new DateTime(2016, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2017, 1, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.30765M,
                    CurrencyDate = new DateTime(2017, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2017, 4, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.36710M,
                    CurrencyDate = new DateTime(2017, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2017, 7, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.23744M,
                    CurrencyDate = new DateTime(2017, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2017, 10, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.23624M,
                    CurrencyDate = new DateTime(2017, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2018, 1, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.26275M,
                    CurrencyDate = new DateTime(2018, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2018, 4, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.16323M,
                    CurrencyDate = new DateTime(2018, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2018, 7, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.19366M,
                    CurrencyDate = new DateTime(2018, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2018, 10, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.32391M,
                    CurrencyDate = new DateTime(2018, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 1, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.30460M,
                    CurrencyDate = new DateTime(2019, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 4, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.29202M,
                    CurrencyDate = new DateTime(2019, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 7, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.28570M,
                    CurrencyDate = new DateTime(2019, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2019, 10, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.25960M,
                    CurrencyDate = new DateTime(2019, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // This block and its neighbours differ only in their date and rate literals. Reruns
            // skip the row only if the guard date and the entity date are identical.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 1, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.30127M,
                    CurrencyDate = new DateTime(2020, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 4, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.25100M,
                    CurrencyDate = new DateTime(2020, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 7, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.54505M,
                    CurrencyDate = new DateTime(2020, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2020, 10, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.44928M,
                    CurrencyDate = new DateTime(2020, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 1, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.54144M,
                    CurrencyDate = new DateTime(2021, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 4, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.53460M,
                    CurrencyDate = new DateTime(2021, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 7, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.54144M,
                    CurrencyDate = new DateTime(2021, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 10, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.56162M,
                    CurrencyDate = new DateTime(2021, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // The last inline EUR quarter. Most other initializers start at this same date, and
            // from the next quarter on the EUR history shares the helper path.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == euro.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 4.59087M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = euro.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // Nine helper calls. Together with the blocks above they give one system EUR row for
            // every quarter start without gaps, provided the historical block was not skipped by
            // its whole-currency guard.
            AddCurrency(euro, new DateTime(2022, 4, 1), 4.55220M);
            AddCurrency(euro, new DateTime(2022, 7, 1), 4.64846M);
            AddCurrency(euro, new DateTime(2022, 10, 1), 4.76824M);
            AddCurrency(euro, new DateTime(2023, 1, 1), 4.80400M);
            AddCurrency(euro, new DateTime(2023, 4, 1), 4.69742M);
            AddCurrency(euro, new DateTime(2023, 7, 1), 4.63201M);
            AddCurrency(euro, new DateTime(2023, 10, 1), 4.44308M);
            AddCurrency(euro, new DateTime(2024, 1, 1), 4.51244M);
            // Written in plain decimal form, unlike the exponent notation used for the last
            // quarter of most other currencies. Both forms produce the same kind of decimal value.
            AddCurrency(euro, new DateTime(2024, 4, 1), 4.37866M);
        }

        /// <summary>
        /// Writes up to fourteen DKK rows: five individually guarded quarters followed by nine
        /// helper calls. There is no whole-currency block here, so every row is checked against its
        /// own date.
        /// </summary>
        private void InitDkkQuarterExchangeRate()
        {
            // A throw from this lookup stops BGN and every later currency in the sequence from
            // being seeded on this run.
            var dkk = _context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "DKK");

            // The earliest DKK quarter. Unlike EUR and NOK, no older history comes before it, and
            // because each check is per date, a partly seeded DKK history is filled gap by gap.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 1, 1) && x.CurrencyId == dkk.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.610213M,
                    CurrencyDate = new DateTime(2021, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = dkk.CurrencyDictionaryEntityId
                });

                // After this save, the next block's query runs against a database that already
                // contains this row. Since the dates differ, this affects durability, not the
                // result of that query.
                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 4, 1) && x.CurrencyId == dkk.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.609590M,
                    CurrencyDate = new DateTime(2021, 4, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = dkk.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 7, 1) && x.CurrencyId == dkk.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.610213M,
                    CurrencyDate = new DateTime(2021, 7, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = dkk.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2021, 10, 1) && x.CurrencyId == dkk.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.613346M,
                    CurrencyDate = new DateTime(2021, 10, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = dkk.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // Most currencies' inline inserts begin at this same quarter, and DKK switches to the
            // helper right after it.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == new DateTime(2022, 1, 1) && x.CurrencyId == dkk.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = 0.617069M,
                    CurrencyDate = new DateTime(2022, 1, 1),
                    ExchangeRateSource = SystemType,
                    CurrencyId = dkk.CurrencyDictionaryEntityId
                });

                _context.SaveChanges();
            }

            // The remaining quarters go through the helper, with one query and at most one save
            // each.
            AddCurrency(dkk, new DateTime(2022, 4, 1), 0.611767M);
            AddCurrency(dkk, new DateTime(2022, 7, 1), 0.624869M);
            AddCurrency(dkk, new DateTime(2022, 10, 1), 0.640667M);
            AddCurrency(dkk, new DateTime(2023, 1, 1), 0.645791M);
            AddCurrency(dkk, new DateTime(2023, 4, 1), 0.631517M);
            AddCurrency(dkk, new DateTime(2023, 7, 1), 0.621597M);
            AddCurrency(dkk, new DateTime(2023, 10, 1), 0.596324M);
            AddCurrency(dkk, new DateTime(2024, 1, 1), 0.604850M);
            // 587e-3M equals the decimal 0.587.
            AddCurrency(dkk, new DateTime(2024, 4, 1), 587e-3M);
        }

        /// <summary>
        /// Inserts one system-sourced rate row for the given currency and exact date unless one
        /// already exists. It returns nothing either way, so callers cannot tell whether a row was
        /// added. currency must not be null; every caller passes the result of First, which never
        /// returns null.
        /// </summary>
        private void AddCurrency(CurrencyDictionaryEntity currency, DateTime currencyDate, decimal currencyRate)
        {
            // The query goes to the database, and entities that are added but not yet saved are
            // not part of its result. Because this helper saves right after adding, each later
            // call's query already includes this row. Worked case: calling AddCurrency twice with
            // the same currency and date adds one row, because the second call's Any is true.
            if (!_context.Set<CurrencyExchangeRateEntity>().Any(x => x.CurrencyDate == currencyDate && x.CurrencyId == currency.CurrencyDictionaryEntityId && x.ExchangeRateSource == SystemType))
            {
                // Converter is fixed at 1 and the source at the class constant, matching every
                // inline insert in the initializers. Rows written by either path cannot be told
                // apart.
                _context.Set<CurrencyExchangeRateEntity>().Add(new CurrencyExchangeRateEntity
                {
                    Converter = 1,
                    CurrencyRate = currencyRate,
                    CurrencyDate = currencyDate,
                    ExchangeRateSource = SystemType,
                    CurrencyId = currency.CurrencyDictionaryEntityId
                });

                // Saves immediately. Without this save, the repeated-call case above would add two
                // identical rows, because the second query could not see the first. Any exception
                // from the save propagates to the initializer and on out of
                // InitQuarterExchangeRate.
                _context.SaveChanges();
            }
        }
    }
}
