using UnityEngine;

/// <summary>
/// Calculate the Levenshtein distance.
/// </summary>

public class Distance {
    /***************************************
     *  The functions get two strings,     *
     *  and return the Levenshtein         *
     *  distance (minimum edit distance).  *
     ***************************************/
    private static int Minimum(int a, int b, int c) {

        int min = a;

        if (b < min) {
            min = b;
        }

        if (c < min) {
            min = c;
        }

        return min;
    }

    /// <summary>
    /// Levenshtein distance: the fewest single-element inserts, deletes or substitutions that turn
    /// s into t.
    /// </summary>
    public static int LD(string s, string t) {
        int[,] d; // matrix
        int n; // length of s
        int m; // length of t
        int i; // iterates through s
        int j; // iterates through t
        char s_i; // ith character of s
        char t_j; // jth character of t
        int cost; // cost

        n = s.Length;
        m = t.Length;
        // If one input is empty, the distance is the length of the other.
        if (n == 0) {
            return m;
        }

        if (m == 0) {
            return n;
        }

        // d[i, j] holds the distance between the first i items of s and the first j of t. Memory
        // grows as (n+1)(m+1).
        d = new int[n + 1, m + 1];

        for (i = 0; i <= n; d[i, 0] = i++) {
        }

        for (j = 0; j <= m; d[0, j] = j++) {
        }

        for (i = 1; i <= n; i++) {
            s_i = s[i - 1];

            for (j = 1; j <= m; j++) {
                t_j = t[j - 1];

                if (s_i == t_j) {
                    cost = 0;
                }
                else {
                    cost = 1;
                }

                d[i, j] = Minimum(d[i - 1, j] + 1, d[i, j - 1] + 1, d[i - 1, j - 1] + cost);
            }
        }

        return d[n, m];
    }

    /// <summary>
    /// Same algorithm over direction codes, so recorded strokes can be compared without converting
    /// them to strings.
    /// </summary>
    public static int LD(int[] s, int[] t) {
        int[,] d; // matrix
        int n; // length of s
        int m; // length of t
        int i; // iterates through s
        int j; // iterates through t
        int s_i; // ith character of s
        int t_j; // jth character of t
        int cost; // cost

        n = s.Length;
        m = t.Length;
        if (n == 0) {
            return m;
        }
        if (m == 0) {
            return n;
        }
        d = new int[n + 1, m + 1];

        for (i = 0; i <= n; d[i, 0] = i++) {
        }

        for (j = 0; j <= m; d[0, j] = j++) {
        }

        for (i = 1; i <= n; i++) {
            s_i = s[i - 1];

            for (j = 1; j <= m; j++) {
                t_j = t[j - 1];

                if (s_i == t_j) {
                    cost = 0;
                }
                else {
                    cost = 1;
                }

                d[i, j] = Minimum(d[i - 1, j] + 1, d[i, j - 1] + 1, d[i - 1, j - 1] + cost);
            }
        }

        return d[n, m];
    }
}
