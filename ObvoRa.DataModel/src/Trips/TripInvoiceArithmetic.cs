/*
 * Totals the PLN amounts of a trip's invoices, counting only those whose payment method is the
 * cash or payroll entry from the payment method dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Trips
{
    public class TripInvoiceArithmetic
    {
        private readonly PaymentMethodDictionary _paymentMethodDictionary;

        public TripInvoiceArithmetic(IModelCreator modelCreator)
        {
            _paymentMethodDictionary = modelCreator.Create<PaymentMethodDictionary>();
        }

        public decimal SumTripInvoices(IList<TripInvoices> invoices)
        {
            // Equals is called on the dictionary entry, so an invoice with no payment method does
            // not match, and an empty list sums to zero.
            return invoices
                .Where(x => _paymentMethodDictionary.Cash.Equals(x.PaymentMethod) || _paymentMethodDictionary.Payroll.Equals(x.PaymentMethod))
                .Sum(x => x.AmountPLN);
        }
    }
}
