namespace AKompakt.Structures
{
    using System;

    /// <summary>
    /// Header data of a printout. NumberType selects the label of Number: 0 order, 1 inquiry, 2 offer.
    /// </summary>
    public class PrintoutData
    {
        public DateTime Date { get; set; }

        public string Number { get; set; }

        public int NumberType { get; set; }

        public string Customer { get; set; }

        public string Project { get; set; }

        public string WorkingPlace { get; set; }

        public string WorkedOut { get; set; }

        public string Notes { get; set; }
    }
}
