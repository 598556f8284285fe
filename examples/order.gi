digits = "[0-9]+";
greeting = hello || hi;
&order = $greeting<greet> buy $digits<qty> apples please?;
&stop = stop
