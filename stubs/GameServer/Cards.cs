// Stand-in for the game server's dealer: the deck, the card codes and the three-card ranking.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static class Cards
    {
        // Card code = 1000 + rank * 10 + suit: rank 2..14 (14 is the ace), suit 1..4.
        public static List<int> Deck()
        {
            List<int> deck = new List<int>();
            for (int rank = 2; rank <= 14; rank++)
                for (int suit = 1; suit <= 4; suit++)
                    deck.Add(1000 + rank * 10 + suit);
            for (int i = deck.Count - 1; i > 0; i--)
            {
                int j = Random.Shared.Next(i + 1);
                int t = deck[i]; deck[i] = deck[j]; deck[j] = t;
            }
            return deck;
        }

        // Kind (6 trail, 5 pure sequence, 4 sequence, 3 colour, 2 pair, 1 high card) in the top bits,
        // then the ranks that break ties, highest first. A-2-3 is the lowest sequence.
        public static int Score(int[] cards)
        {
            int[] r = new int[3];
            for (int i = 0; i < 3; i++) r[i] = (cards[i] - 1000) / 10;
            Array.Sort(r);
            Array.Reverse(r);
            bool colour = cards[0] % 10 == cards[1] % 10 && cards[1] % 10 == cards[2] % 10;
            if (r[0] == 14 && r[1] == 3 && r[2] == 2) r = new int[] { 3, 2, 1 };
            bool sequence = r[0] - r[1] == 1 && r[1] - r[2] == 1;
            int kind;
            if (r[0] == r[2]) kind = 6;
            else if (sequence) kind = colour ? 5 : 4;
            else if (colour) kind = 3;
            else if (r[0] == r[1] || r[1] == r[2]) kind = 2;
            else kind = 1;
            if (kind == 2 && r[1] == r[2]) r = new int[] { r[1], r[2], r[0] };
            return kind << 12 | r[0] << 8 | r[1] << 4 | r[2];
        }
    }
}
