-- eBuzz payment gateway fund allocation (database ebuzz): tables, the stored procedures the eBuzz
-- types call (one PL/pgSQL function each, same name; several result sets = SETOF refcursor in the
-- order the callers index Tables[i]) and a small demo.
-- Region 0 means the employee's own region; product type 0 means all types (for periodicity balances:
-- the employee's mapped product type).

create table roles (role_id int primary key, role_name text not null, role_flag text not null);
create table regions (region_id int primary key, region_name text not null);
create table states (state_id int primary key, state_name text not null, region_id int references regions);
create table pg_products (pg_product_id int primary key, product_type_name text not null);
create table products (product_id int primary key, product_name text not null, pg_product_id int references pg_products);
create table employees (emp_id int primary key, user_id int not null, user_code text not null unique, emp_name text not null,
    region_id int references regions, role_id int references roles);
create table emp_products (emp_id int references employees, pg_product_id int references pg_products, primary key (emp_id, pg_product_id));
create table periodicities (periodicity_id int primary key, periodicity_name text not null);
-- fund allocations of a product from one region to another; released = funds released
create table allocations (pg_transaction_id serial primary key, fund_type text not null, product_id int references products,
    from_region_id int references regions, to_region_id int references regions,
    opening_balance numeric(14,2) not null default 0, to_opening_balance numeric(14,2) not null default 0,
    indent numeric(14,2) not null default 0, memo numeric(14,2) not null default 0,
    from_close numeric(14,2) not null default 0, to_close numeric(14,2) not null default 0,
    from_cents int not null default 0, to_cents int not null default 0,
    released boolean not null default false, released_on timestamp);
create table period_balances (region_id int references regions, pg_product_id int references pg_products,
    periodicity_id int references periodicities, balance numeric(14,2) not null, primary key (region_id, pg_product_id, periodicity_id));
-- status A = moved (by Finance HO), P = requested, pending with Finance HO
create table period_allocations (id serial primary key, emp_id int references employees, region_id int, pg_product_id int,
    from_periodicity int references periodicities, to_periodicity int references periodicities, amount numeric(14,2) not null,
    requested_by int not null, status text not null, created_date timestamp not null default now());
create table error_log (id serial primary key, message text, stack text, user_code text, method text, page text, source text,
    logged_at timestamp not null default now());

create view allocation_rows as
select a.pg_transaction_id as "PgTransactionId", a.fund_type as "FundType", a.to_region_id as "RegionId", t.region_name as "RegionName",
    a.to_region_id as "ToRegionId", a.from_region_id as "FromRegionId", t.region_name as "ToRegion", f.region_name as "FromRegion",
    a.product_id as "ProductId", p.product_name as "ProductName", p.pg_product_id as "PGProductID",
    a.opening_balance as "OpeningBalance", a.to_opening_balance as "ToOpeningBalance", a.indent as "Indent", a.memo as "Memo",
    a.opening_balance + a.indent - a.memo as "NetBalance", a.from_close as "Fromclose", a.to_close as "Toclose",
    a.from_cents as "FromCents", a.to_cents as "ToCents", a.released, a.released_on
from allocations a join products p on p.product_id = a.product_id
    join regions f on f.region_id = a.from_region_id join regions t on t.region_id = a.to_region_id;

create function eb_region(p_emp_id int, p_region_id int) returns int language sql stable as $$
    select case when coalesce(p_region_id, 0) <> 0 then p_region_id else (select region_id from employees where emp_id = p_emp_id) end $$;

create function eb_type(p_emp_id int, p_product_type int) returns int language sql stable as $$
    select case when coalesce(p_product_type, 0) <> 0 then p_product_type
        else (select min(pg_product_id) from emp_products where emp_id = p_emp_id) end $$;

-- UserInfo.GetEmpId / GetUserId / GetRegionId / GetRoleId (and the sign-in stand-in)
create function stp_GetUserInfo(p_user_code text)
returns table ("EmpId" int, "UserId" int, "RegionId" int, "RoleId" int, "RoleFlag" text, "EmpName" text) language sql stable as $$
    select e.emp_id, e.user_id, e.region_id, e.role_id, r.role_flag, e.emp_name
    from employees e join roles r on r.role_id = e.role_id where e.user_code = p_user_code $$;

-- eBuzzEngine.SendMessage
create function stp_InsertErrorLog(p_message text, p_stack text, p_user_code text, p_method text, p_page text, p_source text)
returns void language sql as $$
    insert into error_log (message, stack, user_code, method, page, source) values (p_message, p_stack, p_user_code, p_method, p_page, p_source) $$;

-- eBuzzEngine.GetAllStates
create function stp_GetAllStates() returns table ("StateId" int, "StateName" text, "RegionId" int) language sql stable as $$
    select state_id, state_name, region_id from states order by state_name $$;

-- PGEngine.GetPGProducts: 0 product types, 1 products, 2 regions, 3 periodicities, 4 the role, 5 the employee's product types
-- (a negative product id: all products)
create function stp_PGGetProducts(p_product_id int, p_product_name text, p_units text, p_role_id int, p_emp_id int)
returns setof refcursor language plpgsql as $$
declare c0 refcursor; c1 refcursor; c2 refcursor; c3 refcursor; c4 refcursor; c5 refcursor;
begin
    open c0 for select pg_product_id as "PGProductID", product_type_name as "ProductTypeName" from pg_products order by 1;
    return next c0;
    open c1 for select product_id as "ProductId", product_name as "ProductName", pg_product_id as "PGProductID" from products
        where (p_product_id < 0 or product_id = p_product_id) and product_name ilike '%' || coalesce(p_product_name, '') || '%' order by 1;
    return next c1;
    open c2 for select region_id as "RegionId", region_name as "RegionName" from regions order by 1;
    return next c2;
    open c3 for select periodicity_id as "PeriodicityId", periodicity_name as "PeriodicityName" from periodicities order by 1;
    return next c3;
    open c4 for select role_id as "RoleId", role_name as "RoleName", role_flag as "RoleFlag" from roles where role_id = p_role_id;
    return next c4;
    open c5 for select t.pg_product_id as "PGProductID", t.product_type_name as "ProductTypeName"
        from emp_products e join pg_products t on t.pg_product_id = e.pg_product_id where e.emp_id = p_emp_id order by 1;
    return next c5;
end $$;

-- PGEngine.GetPGAllocationFromTables: 0 current allocations, 1 products, 2 regions, 3 funds released,
-- 4 the message when the product type is not mapped to the employee, 5 periodicity balances, 6 periodicity allocations
create function stp_PGGetAllocationFromTables(p_emp_id int, p_region_id int, p_product_type int)
returns setof refcursor language plpgsql as $$
declare r int := eb_region(p_emp_id, p_region_id); t int := eb_type(p_emp_id, p_product_type);
    c0 refcursor; c1 refcursor; c2 refcursor; c3 refcursor; c4 refcursor; c5 refcursor; c6 refcursor;
begin
    open c0 for select row_number() over (order by a."PgTransactionId") as "Sno", a.* from allocation_rows a
        where not a.released and r in (a."ToRegionId", a."FromRegionId") and p_product_type in (0, a."PGProductID") order by 1;
    return next c0;
    open c1 for select product_id as "ProductId", product_name as "ProductName" from products where p_product_type in (0, pg_product_id) order by 1;
    return next c1;
    open c2 for select region_id as "RegionId", region_name as "RegionName" from regions order by 1;
    return next c2;
    open c3 for select a.* from allocation_rows a
        where a.released and r in (a."ToRegionId", a."FromRegionId") and p_product_type in (0, a."PGProductID") order by a.released_on desc;
    return next c3;
    open c4 for select 'Product type ' || product_type_name || ' is not mapped to you.' as "Message" from pg_products p
        where pg_product_id = p_product_type and not exists (select 1 from emp_products e where e.emp_id = p_emp_id and e.pg_product_id = p.pg_product_id);
    return next c4;
    open c5 for select p.periodicity_id as "PeriodicityId", p.periodicity_name as "PeriodicityName", coalesce(b.balance, 0) as "Balance"
        from periodicities p left join period_balances b on b.periodicity_id = p.periodicity_id and b.region_id = r and b.pg_product_id = t order by 1;
    return next c5;
    open c6 for select f.periodicity_name as "FromBalancePeriodicity", o.periodicity_name as "ToBalancePeriodicity",
            case a.status when 'A' then 'Moved' else 'Pending with Finance HO' end as "MoveToPeriodicity",
            a.amount as "Amount", e.emp_name as "CreatedBy", a.created_date as "CreatedDate"
        from period_allocations a join periodicities f on f.periodicity_id = a.from_periodicity
            join periodicities o on o.periodicity_id = a.to_periodicity join employees e on e.emp_id = a.emp_id
        where a.region_id = r and p_product_type in (0, a.pg_product_id) order by a.id desc;
    return next c6;
end $$;

-- PGEngine.GetAllocatedProductDetails: 0 the product's opening balance in the region (funds released to it),
-- 1 funds released to the region (status 2 = release to), 2 funds released from it (status 1 = release from).
-- Finance HO (role flag H) sees the selected region, others their own; product 0: all products.
create function stp_PGGetAllocatedProductDetails(p_product_id int, p_region_id int, p_status_flag int, p_emp_id int, p_role_flag text, p_sel_region_id int)
returns setof refcursor language plpgsql as $$
declare r int := case when p_role_flag = 'H' and coalesce(p_sel_region_id, 0) <> 0 then p_sel_region_id else p_region_id end;
    c0 refcursor; c1 refcursor; c2 refcursor;
begin
    open c0 for select p.product_id as "ProductId", p.product_name as "ProductName", g.region_id as "RegionId", g.region_name as "RegionName",
            coalesce((select sum(a.opening_balance) from allocations a where a.released and a.fund_type = 'Opening Balance'
                and a.product_id = p.product_id and a.to_region_id = g.region_id), 0) as "OpeningBalance"
        from products p, regions g where p_product_id in (0, p.product_id) and g.region_id = r order by 1;
    return next c0;
    open c1 for select a.* from allocation_rows a where p_status_flag = 2 and a.released and a."ToRegionId" = r
        and p_product_id in (0, a."ProductId") order by a.released_on desc;
    return next c1;
    open c2 for select a.* from allocation_rows a where p_status_flag = 1 and a.released and a."FromRegionId" = r
        and p_product_id in (0, a."ProductId") order by a.released_on desc;
    return next c2;
end $$;

-- PGEngine.GetPGFundPeriodicity: the balance of the periodicity funds move to
create function stp_PGGetFundPeriodicity(p_emp_id int, p_region_id int, p_product_type int, p_to_periodicity int)
returns table ("ToBalance" numeric) language sql stable as $$
    select coalesce((select balance from period_balances where region_id = eb_region(p_emp_id, p_region_id)
        and pg_product_id = eb_type(p_emp_id, p_product_type) and periodicity_id = p_to_periodicity), 0) $$;

-- PGEngine.InsertPartialPGFundPeriodicity: 1 = done, 0 = not enough balance in the periodicity funds move from.
-- requested by 0 (Finance HO): the balances move at once; otherwise the request waits for Finance HO.
create function stp_PGInsertPartialFundPeriodicity(p_emp_id int, p_region_id int, p_product_type int, p_from_periodicity int,
    p_to_periodicity int, p_amount numeric, p_requested_by int)
returns int language plpgsql as $$
declare r int := eb_region(p_emp_id, p_region_id); t int := eb_type(p_emp_id, p_product_type); bal numeric;
begin
    select balance into bal from period_balances where region_id = r and pg_product_id = t and periodicity_id = p_from_periodicity;
    if coalesce(bal, 0) < p_amount then return 0; end if;
    insert into period_allocations (emp_id, region_id, pg_product_id, from_periodicity, to_periodicity, amount, requested_by, status)
    values (p_emp_id, r, t, p_from_periodicity, p_to_periodicity, p_amount, p_requested_by, case when p_requested_by = 0 then 'A' else 'P' end);
    if p_requested_by = 0 then
        update period_balances set balance = balance - p_amount where region_id = r and pg_product_id = t and periodicity_id = p_from_periodicity;
        insert into period_balances values (r, t, p_to_periodicity, p_amount)
        on conflict (region_id, pg_product_id, periodicity_id) do update set balance = period_balances.balance + p_amount;
    end if;
    return 1;
end $$;

-- demo
insert into roles values (1, 'Admin', 'A'), (2, 'Finance HO', 'H'), (3, 'Regional Manager', 'R');
insert into regions values (1, 'Head Office'), (2, 'North'), (3, 'South'), (4, 'West');
insert into states values (1, 'Delhi', 2), (2, 'Punjab', 2), (3, 'Karnataka', 3), (4, 'Tamil Nadu', 3), (5, 'Maharashtra', 4), (6, 'Gujarat', 4);
insert into pg_products values (1, 'Equity'), (2, 'Commodity'), (3, 'Currency');
insert into products values (11, 'NSE Cash', 1), (12, 'BSE Cash', 1), (21, 'MCX Futures', 2), (31, 'NSE Currency', 3);
insert into employees values (101, 5001, 'E1001', 'Asha Rao', 1, 2), (102, 5002, 'E2001', 'Ravi Kumar', 2, 3),
    (103, 5003, 'E3001', 'Meena Shah', 3, 3), (104, 5004, 'E4001', 'Vikram Das', 4, 3);
insert into emp_products values (101, 1), (102, 1), (104, 1), (104, 2);
insert into periodicities values (1, 'Daily'), (2, 'Weekly'), (3, 'Monthly');
insert into allocations (fund_type, product_id, from_region_id, to_region_id, opening_balance, to_opening_balance, indent, memo,
    from_close, to_close, from_cents, to_cents, released, released_on) values
    ('Opening Balance', 11, 1, 2, 100000, 25000, 0, 0, 400000, 125000, 50, 25, false, null),
    ('Indent', 12, 1, 2, 0, 10000, 30000, 5000, 370000, 155000, 75, 40, false, null),
    ('Online', 11, 1, 2, 10000, 0, 0, 0, 390000, 135000, 0, 0, false, null),
    ('Opening Balance', 11, 1, 3, 80000, 20000, 0, 0, 320000, 100000, 10, 20, false, null),
    ('Indent', 21, 1, 2, 0, 5000, 15000, 0, 185000, 20000, 0, 0, false, null),
    ('Opening Balance', 11, 1, 2, 50000, 0, 0, 0, 450000, 50000, 0, 0, true, now() - interval '3 days'),
    ('Indent', 12, 2, 3, 0, 0, 12000, 2000, 38000, 10000, 0, 0, true, now() - interval '2 days'),
    ('Opening Balance', 12, 1, 4, 40000, 0, 0, 0, 410000, 40000, 0, 0, true, now() - interval '1 day'),
    ('Indent', 11, 3, 1, 0, 0, 8000, 0, 92000, 408000, 0, 0, true, now() - interval '4 days');
insert into period_balances values (1, 1, 1, 50000), (1, 1, 2, 20000), (1, 1, 3, 0), (2, 1, 1, 15000), (2, 1, 2, 5000), (2, 1, 3, 1000);
insert into period_allocations (emp_id, region_id, pg_product_id, from_periodicity, to_periodicity, amount, requested_by, status, created_date)
values (101, 1, 1, 1, 2, 5000, 0, 'A', now() - interval '5 days'), (102, 2, 1, 2, 3, 1000, 102, 'P', now() - interval '1 day');
