/// <summary>
/// Contains approximate string matching
/// </summary>
public class Distance
{
        /// <summary>
        /// Returns the smallest of three edit costs: deletion, insertion or substitution.
        /// </summary>
        private static int Minimum(int a, int b, int c)
        {
            int mi = a;
            if (b < mi) {
                mi = b;
            }
            if (c < mi) {
                mi = c;
            }
            return mi;
        }

        /// <summary>
        /// Levenshtein distance between two strings; each insert, delete or substitute costs 1, so
        /// "abc" to "abd" is 1.
        /// </summary>
        public static int LD(string s, string t)
        {
	        int[,] d; // matrix
            int n;    // length of s
            int m;    // length of t
            int i;    // iterates through s
	        int j;    // iterates through t
	        char s_i; // ith character of s
	        char t_j; // jth character of t
	        int cost; // cost

	        // Step 1
            n = s.Length;
            m = t.Length;
	        // An empty side means every character of the other must be inserted, so its length is
	        // the distance.
	        if (n == 0) {
		        return m;
	        }
	        if (m == 0) {
		        return n;
	        }

	        // Step 2
	        d = new int[n+1, m+1];

	        // Step 3
	        for (i = 0; i <= n; d[i, 0] = i++) {
	        }

	        // First row and column hold the cost of building a prefix from nothing, 0,1,2,...
	        for (j = 0; j <= m; d[0, j] = j++) {
	        }

	        // Step 4
	        for (i = 1; i <= n; i++) {
		        s_i = s[i-1];

		        // Step 5
		        for (j = 1; j <= m; j++) {
			        t_j = t[j-1];

			        // Step 6
			        if (s_i == t_j) {
				        cost = 0;
			        } else {
				        cost = 1;
			        }
			        // Step 7
			        d[i, j] = Minimum (d[i-1, j]+1, d[i, j-1]+1, d[i-1, j-1] + cost);
		        }
	        }

	        // Step 8
	        return d[n, m];
        }
        /// <summary>
        /// Same edit distance over direction codes; used to compare a recorded gesture with a
        /// stored one, e.g. {1,6,4} to {1,6,4,6} is 1.
        /// </summary>
        public static int LD(int[] s, int[] t)
        {
	        int[,] d; // matrix
            int n;    // length of s
            int m;    // length of t
            int i;    // iterates through s
	        int j;    // iterates through t
	        int s_i; // ith character of s
	        int t_j; // jth character of t
	        int cost; // cost

	        // Step 1
            n = s.Length;
            m = t.Length;
	        if (n == 0) {
		        return m;
	        }
	        if (m == 0) {
		        return n;
	        }

	        // Step 2
	        d = new int[n+1, m+1];

	        // Step 3
	        for (i = 0; i <= n; d[i, 0] = i++) {
	        }

	        for (j = 0; j <= m; d[0, j] = j++) {
	        }

	        // Step 4
	        for (i = 1; i <= n; i++) {
		        s_i = s[i-1];

		        // Step 5
		        for (j = 1; j <= m; j++) {
			        t_j = t[j-1];

			        // Step 6
			        if (s_i == t_j) {
				        cost = 0;
			        } else {
				        cost = 1;
			        }
			        // Step 7
			        d[i, j] = Minimum (d[i-1, j]+1, d[i, j-1]+1, d[i-1, j-1] + cost);
		        }
	        }

	        // Step 8
	        return d[n, m];
        }
}
