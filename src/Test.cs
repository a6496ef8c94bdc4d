/*
 * Test code that runs in the constructor. It builds 31 matched point pairs and passes them to
 * MathExt.CalcTransformMatrix2. It then reads a 2×3 matrix from the JSON file x.txt into f1 and
 * passes f1 with a sample 2×3 array to Matrixd.Transform. Nothing is returned or stored in fields,
 * so any effect comes from those calls themselves.
 */
using SharpGL;
using Pelvenex;
using Pelvenex.Math;
using System;
using System.Collections.Generic;

namespace TestPelvenexLib
{
    public class Test
    {
        public Test()
        {
            // Source points, one x,y pair per row. Row i pairs with row i of dest.
            double[,] src = {
                { 612.614, 900.006},
                { 666.147, 722.501},
                { 930.182, 720.901},
                { 960.766, 1061.530},
                { 383.922, 891.203},
                { 410.660, 1099.870},
                {1047.380, 749.266},
                {1149.116, 671.070},
                {1263.809, 880.264},
                {1170.894, 775.030},
                { 397.712, 501.221},
                { 753.554, 1064.070},
                { 838.038, 1243.480},
                { 838.228, 1237.461},
                { 898.766, 1028.575},
                {1406.520, 961.532},
                {1517.180, 1138.222},
                {1538.199, 1154.094},
                { 967.255, 1366.090},
                { 986.334, 1027.118},
                {1459.210, 1263.881},
                {1350.024, 1511.480},
                { 695.284, 1517.840},
                {1047.824, 1402.949},
                {1488.602, 1109.660},
                {1116.134, 1525.525},
                {1279.840, 1224.300},
                { 619.591, 1697.241},
                { 323.530, 1517.084},
                {1087.810, 1323.434},
                {1087.724, 1545.610}
            };
            // Destination points with values of order 1e-5. They are scaled up when loaded.
            double[,] dest = { 
                { 1.415e-5, 4.353e-5},
                { 2.522e-5, 3.554e-5},
                { 4.355e-5, 2.604e-5},
                { 4.353e-5, 4.201e-5},
                { 8.235e-6, 4.138e-5},
                { 1.002e-5, 4.785e-5},
                { 2.579e-5, 3.255e-5},
                { 2.849e-5, 3.005e-5},
                { 3.808e-5, 3.510e-5},
                { 3.111e-5, 3.167e-5},
                { 9.848e-6, 2.701e-5},
                { 1.274e-5, 4.417e-5},
                { 9.511e-6, 4.733e-5},
                { 9.343e-6, 4.765e-5},
                { 1.238e-5, 4.139e-5},
                { 3.414e-5, 3.637e-5},
                { 4.878e-5, 4.197e-5},
                { 4.470e-5, 4.136e-5},
                { 2.664e-5, 4.419e-5},
                { 1.542e-5, 3.734e-5},
                { 4.007e-5, 4.512e-5},
                { 4.082e-5, 4.941e-5},
                { 7.469e-6, 4.681e-5},
                { 1.960e-5, 4.272e-5},
                { 3.836e-5, 4.502e-5},
                { 1.739e-5, 4.437e-5},
                { 2.558e-5, 4.804e-5},
                { 6.032e-6, 4.969e-5},
                { 3.877e-6, 4.399e-5},
                { 2.154e-5, 4.405e-5},
                { 1.937e-5, 4.608e-5},
            };

            List<Vector2d> plist1 = new List<Vector2d>();
            List<Vector2d> plist2 = new List<Vector2d>();
            // The bound 31 equals the row count of both src and dest. A shorter array would throw
            // IndexOutOfRangeException.
            for (int i = 0; i < 31; i++)
            {
                plist1.Add(new Vector2d(src[i, 0], src[i, 1]));
                // Scaling by 1e5 brings dest to single-digit values: 1.415e-5 becomes 1.415 and
                // 4.353e-5 becomes 4.353.
                plist2.Add(new Vector2d(dest[i, 0] * 1e5, dest[i, 1] * 1e5));
            }
            MathExt.CalcTransformMatrix2(plist1.ToArray(), plist2);


            // Relative path, resolved against the process working directory.
            Json json = Json.FromFile("x.txt");
   
            Matrix23d f1 = Matrix23d.Eye();
            Matrix32d f2 = Matrix32d.Eye();
            // Only the entry named transform_matrix1 is used. If several match, the last one wins;
            // if none does, f1 keeps the value from Matrix23d.Eye().
            foreach (var v in json)
            {
                if (!v.Key.Equals("transform_matrix1")) continue;
                for (int i = 0; i < 2; i++) 
                    for (int j = 0; j < 3; j++)
                        f1[i, j] = System.Convert.ToDouble(v.Value[i * 3 + j].ToString());
            }
           
            double[] dis = { 5e-5, 10e-5, 25e-5, 125e-5, 250e-5, 500e-5 };
     
            double[,] p1 = {
                {-5.89274e-005, -5.86483e-005, -5.83178e-005, -5.81664e-005, -5.80488e-005, -5.80598e-005 },
                { 5.91375e-005,  5.87200e-005,  5.83618e-005,  5.81556e-005,  5.80708e-005,  5.80487e-005 },
                { 1.91033e-005,  1.90294e-005,  1.89778e-005,  1.89328e-005,  1.88946e-005,  1.88725e-005 }
            };

            double[] ang = { 0, 15, 30, 45, 60, 75 };
            double[,] p2 = {
                { 5.94802e-005,  5.94047e-005,  5.93258e-005,  5.92437e-005,  5.91096e-005,  5.89827e-005 },
                { 1.92043e-005,  1.92047e-005,  1.91948e-005,  1.91825e-005,  1.91579e-005,  1.91206e-005 },
                {-5.88184e-005, -5.88416e-005, -5.88571e-005, -5.88616e-005, -5.88651e-005, -5.88631e-005 }        
            };
            // A 2×3 sample with the same shape as f1.
            double[,] x = { { 3, 4, 5 }, { 7, 8, 9 } };
            double[,] y = { { 0, 4, 2 }, { 3, 0, 5 } };
           
        // Passes x and f1 to Matrixd.Transform. The result is held only in this local.
        Matrixd xd = Matrixd.Transform(x, f1);
        }
    }
}
